using System.Collections.Generic;

namespace DorvaTix.HAB
{
    /// <summary>
    /// Base of every item in the brain, known by its ID.
    /// </summary>
    public class Neuron
    {
        public ulong ID { get; set; }

        /// <summary>
        /// Takes a fresh list from the processor's pool, pushes it onto the argument stack and has
        /// the expression put its values into it. The caller pops the list again.
        /// </summary>
        public static List<Neuron> SolveResultExpNoStackChange(ResultExpression expression, Processor processor)
        {
            List<Neuron> result = processor.Mem.NListFactory.GetBuffer();
            processor.Mem.ArgumentStack.Push(result);
            expression.GetValue(processor);
            return result;
        }
    }
}
