using System;
using System.Collections;
using System.Collections.Specialized;
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// This is the base class for all undo items that represent changes to a collection.
    /// Although it is completely suited for normal .Net collection objects, 
    /// you should override it in case of changes to a custom type collection object.
    /// The base methods do handle all kind of changes of course but
    /// you want to add additional information when you use a custom collection type.
    /// NOTE:
    /// For a normal item this class is enough to cover every kind of change.
    /// </summary>
    public class CollectionUndoItem : UndoItem
    {
        private IList fList;
        private int fOldIndex;
        private object fItem;
        private int fIndex;
        private NotifyCollectionChangedAction fAction;
        private IList fResetList;

        /// <summary>
        /// Copies the event data as it is. If OrignalSource is not an IList, List stays null and
        /// Execute later throws InvalidOperationException.
        /// </summary>
        public CollectionUndoItem(CollectionChangingEventArgs value)
        {
            List = value.OrignalSource as IList;
            ResetList = value.Items;
            Item = value.Item;
            Action = value.Action;
            OldIndex = value.OldIndex;
            Index = value.Index;
        }

        public NotifyCollectionChangedAction Action
        {
            get { return fAction; }
            internal set { fAction = value; }
        }

        public IList List
        {
            get { return fList; }
            internal set { fList = value; }
        }

        public object Item
        {
            get { return fItem; }
            internal set { fItem = value; }
        }

        public int OldIndex
        {
            get { return fOldIndex; }
            internal set { fOldIndex = value; }
        }
        public int Index
        {
            get { return fIndex; }
            internal set { fIndex = value; }
        }

        public IList ResetList
        {
            get { return fResetList; }
            internal set { fResetList = value; }
        }

        /// <summary>
        /// Reverses the recorded change in place. An Add is undone by removing at Index, a Remove
        /// by putting Item back, a Replace by writing Item at Index, and a Reset by re-adding
        /// ResetList.
        /// </summary>
        public override void Execute(UndoStore caller)
        {
            if (List != null && !List.IsReadOnly)
            {
                switch (Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        List.RemoveAt(Index);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        HandleMove(caller);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Insert throws when Index is beyond Count, so the item is appended
                        // instead. When Index equals Count, appending gives the same result.
                        if (List.Count > Index)
                        {
                            List.Insert(Index, Item);
                        }
                        else
                        {
                            List.Add(Item);
                        }
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        List[Index] = Item;
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        // Items are appended in ResetList order after whatever the list holds at
                        // this moment, in one group, so that one redo step clears them again.
                        caller.BeginUndoGroup();
                        try
                        {
                            foreach (var item in ResetList)
                            {
                                List.Add(item);
                            }
                        }
                        finally
                        {
                            caller.EndUndoGroup();
                        }
                        break;
                }
                return;
            }
            throw new InvalidOperationException("Undo action failed because there was no list to work with or it is read only.");
        }

        /// <summary>
        /// Reverts the move and records the reversing move as a new item, so the step can be
        /// replayed the other way.
        /// </summary>
        private void HandleMove(UndoStore caller)
        {
            // Blocked is pushed only around the list edits. The finally pops it even if RemoveAt
            // or Insert throws.
            caller.UndoStateStack.Push(UndoState.Blocked);
            CollectionUndoItem newMove;
            try
            {
                var moved = List[Index];
                List.RemoveAt(Index);
                List.Insert(OldIndex, moved);
                // Describes the move just made, with Index and OldIndex handed over in the
                // opposite order to this item's.
                var item = new CollectionChangingEventArgs(List, Item, Index, OldIndex, NotifyCollectionChangedAction.Move);
                newMove = new CollectionUndoItem(item);
            }
            finally
            {
                caller.UndoStateStack.Pop();
            }
            // Runs after the Pop, so the new item is added outside the Blocked state.
            caller.AddToUndoList(newMove);
        }

        public override bool HasSameTarget(UndoItem toCompare)
        {
            //Always seen as different so a complete memento is always created by the undostore.
            return false;
        }

        /// <summary>
        /// Matches only this exact list instance, by reference rather than by equality.
        /// </summary>
        public override bool StoresDataFrom(object source)
        {
            return ReferenceEquals(List, source);
        }
    }
}
