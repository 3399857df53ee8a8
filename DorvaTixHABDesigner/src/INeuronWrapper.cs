namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// A designer object that wraps a neuron; it owns the pattern collections made for it.
    /// </summary>
    public interface INeuronWrapper
    {
    }
}
