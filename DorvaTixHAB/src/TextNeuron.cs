namespace DorvaTix.HAB
{
    /// <summary>
    /// A neuron that holds a text.
    /// </summary>
    public class TextNeuron : Neuron
    {
        public string Text { get; set; }
    }
}
