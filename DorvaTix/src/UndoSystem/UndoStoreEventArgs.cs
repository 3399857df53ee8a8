using System;
using System.Collections.Generic;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// The event data of the UndoStore's and UndoHelper's events: the item concerned and the list
    /// it goes to or comes from (null for GetFocused and SetFocused). A preview
    /// listener cancels the step by setting IsCanceled.
    /// </summary>
    public class UndoStoreEventArgs : EventArgs
    {
        /// <param name="value">The item that is stored or run.</param>
        /// <param name="list">The list the item goes to or comes from.</param>
        public UndoStoreEventArgs(UndoItem value, IList<UndoItem> list)
        {
            Value = value;
            List = list;
        }

        public UndoItem Value { get; private set; }

        public IList<UndoItem> List { get; private set; }

        public bool IsCanceled { get; set; }
    }
}
