namespace DorvaTix.HAB
{
    /// <summary>
    /// A link between two neurons, as pooled by LinkListFactory.
    /// </summary>
    public class Link
    {
    }
}
