using System;
using System.Windows;
using System.Collections.Generic;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Base-class for all undoable operations, that will be stored in an <see cref="UndoStore"/>.
    /// </summary>
    public abstract class UndoItem
    {
        /// <summary>
        /// A dependency object associated to the root object.
        /// </summary>
        /// <remarks>
        /// This is currently used to control focus, when more than one instance of the same window type (BAG via XBap) has to be controlled.
        /// </remarks>
        /// <value>The focused element.</value>
        public Object FocusedElement { get; set; }

        /// <summary>
        /// The Execute Method itself is never called. InternalExecute should be used instead.
        /// </summary>
        /// <param name="caller">As a base class for all undo-related classes, this should be the <see cref="UndoStore"/>. To prevent weak events, strong event should be used here.</param>
        public abstract void Execute(UndoStore caller);

        /// <summary>
        /// A true result from OnPreviewItemExecuted cancels the step and skips both Execute and
        /// OnItemExecuted. The list is the group that contains this item, and it is passed on to
        /// listeners.
        /// </summary>
        internal void InternalExecute(UndoStore caller, IList<UndoItem> list)
        {
            if (!caller.OnPreviewItemExecuted(this, list))
            {
                // OnItemExecuted runs only after Execute returns, so an exception from Execute
                // skips it.
                Execute(caller);
                caller.OnItemExecuted(this, list);
            }
        }

        /// <summary>
        /// Must return a value, whether the origin of this object also stores the data of the passed object.
        /// This is used to prevent too much history-entries of the same property.
        /// Especially useful, when an item has a fixed size collection and entries are added to this collection in the future and have to be removed in 
        /// case of undo.
        /// </summary>
        /// <remarks>
        /// For a <see cref="UndoItemGroup"/>-object the method must invoke this method on every contained <see cref="UndoItem"/>. 
        /// This should be optimized as much as possible, because it is invoked on an AddToUndoList.
        /// </remarks>
        /// <param name="source">Original source of a property. The value is transient.</param>
        public abstract bool StoresDataFrom(Object source);

        /// <summary>
        /// Must return a value whether the UndoItem passed in toCompare is the same as this instance.
        /// 
        /// This is like <see cref="StoresDataFrom"/>, but only for items, that are certainly equal. In this case registering a new <see cref="UndoItem"/> has to be prevented.
        /// </summary>
        /// <param name="toCompare">Another UndoItem, that should be compared to this instance.</param>
        public abstract Boolean HasSameTarget(UndoItem toCompare);

        protected UndoItem() { }
    }
}
