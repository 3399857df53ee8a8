namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// An input pattern in the designer: wraps the text neuron that holds the pattern.
    /// </summary>
    public class InputPattern
    {
        public InputPattern(TextNeuron toWrap)
        {
            Item = toWrap;
        }

        public TextNeuron Item { get; private set; }
    }
}
