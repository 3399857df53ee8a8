using System;

namespace DorvaTix.HAB
{
    /// <summary>
    /// The fixed id of the neuron that a class stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NeuronIDAttribute : Attribute
    {
        public NeuronIDAttribute(ulong id)
        {
            ID = id;
        }

        public ulong ID { get; private set; }
    }
}
