using System;
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    /// <summary>
    /// Runs instructions; each thread works for at most one processor at a time.
    /// </summary>
    public class Processor
    {
        [ThreadStatic]
        private static Processor fCurrentProcessor;

        private ProcessorMemory fMem = new ProcessorMemory();

        /// <summary>
        /// The processor working on this thread, null when none.
        /// </summary>
        public static Processor CurrentProcessor
        {
            get { return fCurrentProcessor; }
            set { fCurrentProcessor = value; }
        }

        internal ProcessorMemory Mem
        {
            get { return fMem; }
        }
    }

    /// <summary>
    /// The pools and the argument stack of one processor.
    /// </summary>
    internal class ProcessorMemory
    {
        private NeuronListFactory fNListFactory = new NeuronListFactory();
        private Stack<List<Neuron>> fArgumentStack = new Stack<List<Neuron>>();

        public NeuronListFactory NListFactory
        {
            get { return fNListFactory; }
        }

        public Stack<List<Neuron>> ArgumentStack
        {
            get { return fArgumentStack; }
        }
    }
}
