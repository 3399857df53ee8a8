using DorvaTix.Data;

namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// The wrappers of a cluster's children, owned by the editor that shows them.
    /// </summary>
    public abstract class PatternEditorCollection<T> : ObservedCollection<T, INeuronWrapper>
    {
        /// <summary>
        /// Fills the collection with a wrapper for each child of the cluster, in order, without a
        /// changing report.
        /// </summary>
        public PatternEditorCollection(INeuronWrapper owner, NeuronCluster childList)
            : base(owner)
        {
            foreach (Neuron child in childList.Children)
            {
                InsertItemDirect(Count, GetWrapperFor(child));
            }
        }

        public abstract T GetWrapperFor(Neuron toWrap);

        /// <summary>
        /// The meaning of the list that holds the items, for the meaning of the link to it.
        /// </summary>
        protected abstract ulong GetListMeaning(ulong linkMeaning);
    }
}
