using System.Collections.Generic;

namespace DorvaTix.HAB
{
    /// <summary>
    /// A neuron that groups other neurons, its children, in order.
    /// </summary>
    public class NeuronCluster : Neuron
    {
        private List<Neuron> fChildren = new List<Neuron>();

        public List<Neuron> Children
        {
            get { return fChildren; }
        }
    }
}
