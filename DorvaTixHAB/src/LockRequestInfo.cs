namespace DorvaTix.HAB
{
    /// <summary>
    /// A request for a lock on a neuron, as pooled by LockRequestDictsFactory.
    /// </summary>
    public class LockRequestInfo
    {
    }
}
