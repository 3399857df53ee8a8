using System;
using System.Collections.Generic;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Special <see cref="UndoItem"/>, that stores a list of other <see cref="UndoItem">UndoItems</see> to perform more complex operations.
    /// </summary>
    /// <remarks>
    /// This type is useful for building complex behaviors, like <see cref="StoresDataFrom"/> that checks various other <see cref="UndoItem">UndoItems</see>,
    /// or for undoing more complicated drag and drop behaviors, where not strong events are used.
    /// </remarks>
    public class UndoItemGroup : UndoItem
    {
        /// <summary>
        /// Value is left null here and must be assigned before Execute, HasSameTarget or
        /// StoresDataFrom is called.
        /// </summary>
        public UndoItemGroup()
        {
            // By default, members run from the last to the first.
            this.IsReversed = true;
        }

        /// <summary>
        /// Gets a generic list, containing all <see cref="UndoItem"/> in this group. This list is readonly and only used for storing
        /// the group members.
        /// </summary>
        /// <value>The value.</value>
        public IList<UndoItem> Value { get; protected internal set; }

        public bool IsReversed { get; protected internal set; }

        #region UndoItem
        public override void Execute(UndoStore caller)
        {
            // An empty group does nothing and opens no nested group on the store.
            if (this.Value.Count > 0)
            {
                // Members run inside a nested group on the store. That group keeps the store's
                // current uniqueness flag and this group's order.
                caller.BeginUndoGroup(caller.IsCurrentGroupUnique, this.IsReversed);
                try
                {
                    if (this.IsReversed)
                    {
                        for (int i = this.Value.Count - 1; i >= 0; i--)
                        {
                            Value[i].InternalExecute(caller, this.Value);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < this.Value.Count; i++)
                        {
                            Value[i].InternalExecute(caller, this.Value);
                        }
                    }
                }
                finally
                {
                    // Closing in finally keeps the store from staying inside an open group when a
                    // member throws.
                    caller.EndUndoGroup(caller.CurrentState);
                }
            }
        }

        public override Boolean HasSameTarget(UndoItem toCompare)
        {
            // Groups match only when the member counts are equal and each member matches the one
            // at the same index. For example, groups of 3 and 4 members never match.
            if (toCompare is UndoItemGroup && ((UndoItemGroup)toCompare).Value.Count == this.Value.Count)
            {
                int i = 0;
                foreach (UndoItem item in this.Value)
                {
                    if (!item.HasSameTarget(((UndoItemGroup)toCompare).Value[i]))
                    {
                        return false;
                    }
                    i++;
                }
                return true;
            }
            return false;
        }

        public override bool StoresDataFrom(object source)
        {
            foreach (UndoItem item in this.Value)
            {
                if (item.StoresDataFrom(source))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
