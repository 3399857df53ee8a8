namespace DorvaTix.HAB
{
    /// <summary>
    /// A neuron that can be solved into a list of neurons.
    /// </summary>
    public abstract class ResultExpression : Neuron
    {
        /// <summary>
        /// Adds the values of the expression to the list on top of the processor's argument stack.
        /// </summary>
        public abstract void GetValue(Processor processor);
    }
}
