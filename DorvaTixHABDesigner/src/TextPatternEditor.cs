using DorvaTix.Data;

namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// Edits the text patterns held by a cluster.
    /// </summary>
    public class TextPatternEditor : ObservableObject, INeuronWrapper
    {
        private bool fListRequiresVertualization;
        private TextPatternCollection fItems;

        public TextPatternEditor(NeuronCluster toWrap)
        {
            fItems = new TextPatternCollection(this, toWrap);
        }

        public TextPatternCollection Items
        {
            get { return fItems; }
        }

        /// <summary>
        /// Whether the list holds so many patterns that it is shown virtualized.
        /// </summary>
        public bool ListRequiresVertualization
        {
            get { return fListRequiresVertualization; }
            set
            {
                if (fListRequiresVertualization != value)
                {
                    fListRequiresVertualization = value;
                    OnPropertyChanged("ListRequiresVertualization");
                }
            }
        }
    }
}
