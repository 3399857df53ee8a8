using System.Collections.Generic;

namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// An output pattern in the designer.
    /// </summary>
    public class OutputPattern
    {
        /// <summary>
        /// What the output is a response for; null until set.
        /// </summary>
        public IList<Neuron> ResponseFor { get; set; }
    }
}
