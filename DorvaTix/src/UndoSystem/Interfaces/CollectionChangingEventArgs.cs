/*
 * Carries the details of a pending collection change and passes the original source to the base
 * class. Each constructor fills only the fields its case needs: a single item, an item with old
 * and new indexes, an old and new item pair, or an item list. The rest stay zero or null, so
 * readers should check Action first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;

namespace DorvaTix.UndoSystem.Interfaces
{
    public class CollectionChangingEventArgs : NotifyChangingEventArgs
    {
        public CollectionChangingEventArgs(object orSource, object item, int index, NotifyCollectionChangedAction action)
            : base(orSource)
        {
            this.fIndex = index;
            this.fItem = item;
            this.fAction = action;
        }

        /// <summary>
        /// Of the constructors, only this one sets OldIndex. The others leave it at 0, which looks
        /// the same as a real first position.
        /// </summary>
        public CollectionChangingEventArgs(object orSource, object item, int oldIndex, int index, NotifyCollectionChangedAction action)
            : base(orSource)
        {
            this.fOldIndex = oldIndex;
            this.fIndex = index;
            this.fItem = item;
            this.fAction = action;
        }

        /// <summary>
        /// For a replacement, the old item goes into Item and the new one into NewItem.
        /// </summary>
        public CollectionChangingEventArgs(object orSource, object oldItem, object newItem, int index, NotifyCollectionChangedAction action)
            : base(orSource)
        {
            this.fIndex = index;
            this.fItem = oldItem;
            this.fNewItem = newItem;
            this.fAction = action;
        }

        public CollectionChangingEventArgs(object orSource, IList items, int index, NotifyCollectionChangedAction action)
            : base(orSource)
        {
            this.fIndex = index;
            this.fItems = items;
            this.fAction = action;
        }

        int fIndex;
        int fOldIndex;
        object fItem;
        object fNewItem;
        IList fItems;
        NotifyCollectionChangedAction fAction;

        public int Index { get { return fIndex; } set { fIndex = value; } }

        /// <summary>
        /// Only code in this assembly can change OldIndex after construction, while the other
        /// properties are publicly writable.
        /// </summary>
        public int OldIndex { get { return fOldIndex; } internal set { fOldIndex = value; } }

        public NotifyCollectionChangedAction Action { get { return fAction; } set { fAction = value; } }

        public object Item { get { return fItem; } set { fItem = value; } }

        public object NewItem { get { return fNewItem; } set { fNewItem = value; } }

        public IList Items { get { return fItems; } set { fItems = value; } }
    }
}
