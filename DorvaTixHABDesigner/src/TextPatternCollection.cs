/*
 * Wraps the children of a neuron cluster as InputPattern items. After each insert or removal,
 * through either the normal or the Direct path, it sets the owning TextPatternEditor's
 * ListRequiresVertualization flag to whether Count exceeds the threshold. Both clear paths reset
 * the flag to false. If Owner is not a TextPatternEditor, the flag is left alone.
 */
using DorvaTix.HAB.Designer;

namespace DorvaTix.HAB.Designer
{
    public class TextPatternCollection : PatternEditorCollection<InputPattern>
    {
        /// <summary>
        /// The check is strict: with exactly 100 items the flag stays off, and the 101st item turns
        /// it on.
        /// </summary>
        private const int MAXBEFOREVIRTUALIZATION = 100;

        public TextPatternCollection(INeuronWrapper owner, NeuronCluster childList) 
            : base(owner, childList)
        {
           
        }

        public override InputPattern GetWrapperFor(Neuron toWrap)
        {
            // Each wrapped neuron must be a TextNeuron; any other type makes the cast throw.
            return new InputPattern((TextNeuron)toWrap);
        }

        protected override ulong GetListMeaning(ulong linkMeaning)
        {
            // linkMeaning is ignored; the same fixed value is returned for every link.
            return 322;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // This runs after base.ClearItems, so the flag is reset once the list is already
            // empty.
            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                ed.ListRequiresVertualization = false;
            }

        }


        protected override void ClearItemsDirect()
        {
            base.ClearItemsDirect();
            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                ed.ListRequiresVertualization = false;
            }
        }

        protected override void InsertItem(int index, InputPattern item)
        {
            base.InsertItem(index, item);

            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                // Count is read after the base insert, so it includes the new item: going from 100
                // to 101 items sets the flag to true.
                ed.ListRequiresVertualization = this.Count > MAXBEFOREVIRTUALIZATION;
            }
        }

        protected override void InsertItemDirect(int index, InputPattern item)
        {
            base.InsertItemDirect(index, item);

            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                ed.ListRequiresVertualization = this.Count > MAXBEFOREVIRTUALIZATION;
            }
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                // Removing the 101st item drops Count to 100, which turns the flag back off.
                ed.ListRequiresVertualization = this.Count > MAXBEFOREVIRTUALIZATION;
            }
        }

        protected override void RemoveItemDirect(int index)
        {
            base.RemoveItemDirect(index);
            TextPatternEditor ed = this.Owner as TextPatternEditor;
            if (ed != null)
            {
                ed.ListRequiresVertualization = this.Count > MAXBEFOREVIRTUALIZATION;
            }
        }

    }
}
