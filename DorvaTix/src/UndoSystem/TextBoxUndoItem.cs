/*
 * Hands the undo store's undo and redo steps to the text box's own undo history, choosing which by
 * the store's current state.
 */
using System;
using System.Windows.Controls.Primitives;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// An undo item that passes undo and redo on to the undo system of a textbox.
    /// </summary>
    public class TextBoxUndoItem : UndoItem
    {
        public TextBoxUndoItem(TextBoxBase value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            Value = value;
        }

        public TextBoxBase Value { get; private set; }

        /// <summary>
        /// Only the Undoing and Redoing states act; in any other state the text box is left
        /// untouched.
        /// </summary>
        public override void Execute(UndoStore aCaller)
        {
            var currentState = aCaller.CurrentState;
            if(currentState == UndoState.Undoing)
            {
                Value.Undo();
                return;
            }
            if(currentState == UndoState.Redoing)
            {
                Value.Redo();
            }
        }

        public override bool HasSameTarget(UndoItem toCompare)
        {
            // Never reports a match, even for another item wrapping the same text box.
            return false;
        }

        public override bool StoresDataFrom(object source)
        {
            return ReferenceEquals(Value, source);
        }
    }
}
