using System.Runtime.CompilerServices;

namespace DorvaTix.HAB
{
    /// <summary>
    /// Holds one value for each processor; solving the variable gives the value stored for that
    /// processor.
    /// </summary>
    public class Variable : ResultExpression
    {
        private ConditionalWeakTable<Processor, Neuron> fValues = new ConditionalWeakTable<Processor, Neuron>();

        public void StoreValue(Neuron value, Processor processor)
        {
            fValues.AddOrUpdate(processor, value);
        }

        public override void GetValue(Processor processor)
        {
            Neuron value;
            if (fValues.TryGetValue(processor, out value))
            {
                processor.Mem.ArgumentStack.Peek().Add(value);
            }
        }
    }
}
