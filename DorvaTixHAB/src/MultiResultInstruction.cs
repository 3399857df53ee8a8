using System.Collections.Generic;

namespace DorvaTix.HAB
{
    /// <summary>
    /// An instruction that gives a list of values.
    /// </summary>
    public abstract class MultiResultInstruction : Neuron
    {
        public abstract ulong TypeOfNeuronID { get; }

        /// <summary>
        /// Adds the results of the instruction, for the arguments in list, to the list on top of
        /// the processor's argument stack.
        /// </summary>
        public abstract void GetValues(Processor processor, IList<Neuron> list);

        /// <summary>
        /// The number of arguments the instruction takes; -1 when it is not fixed.
        /// </summary>
        public abstract int ArgCount { get; }
    }
}
