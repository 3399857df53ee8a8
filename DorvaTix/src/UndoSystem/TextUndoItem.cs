using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using DorvaTix.UndoSystem;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// This class is used to Undo Changes of TextBoxes.
    /// Warning. The Size of This Object might be large, because it contains the whole text of the TextBox.
    /// As opposed to most other Undo-Mechanisms, this one stores the textvalue as an internal value.
    /// </summary>
    public class TextUndoItem : UndoItem
    {
        private String fValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextUndoItem"/> class.
        /// </summary>
        /// <param name="value">Text before changing.</param>
        public TextUndoItem(String value)
        {
            this.fValue = value;
        }

        #region UndoItem
        /// <summary>
        /// Performs the actual item execution.
        /// </summary>
        /// <param name="caller">The base source.</param>
        public override void Execute(UndoStore caller)
        {
            // OnSetFocused must move keyboard focus to the target TextBox first. The text is then
            // written through Keyboard.FocusedElement, and the cast throws if focus is on anything
            // else.
            caller.OnSetFocused(this);
            Object focused = Keyboard.FocusedElement;
            String replaced = ((TextBox)focused).Text;
            ((TextBox)focused).Text = this.fValue;
            // The text it replaced is registered with the store, so the step can be run back. This
            // call needs FocusedElement, so it must come before FocusedElement is cleared.
            caller.AddTextUndoData(replaced, this.FocusedElement);
            this.FocusedElement = null;
        }

        /// <summary>
        /// Determines whether the origin of this object also stores the data of the passed object.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// 	<c>true</c> if [stores data from] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
        public override bool StoresDataFrom(Object source)
        {
            // Text items never report a shared source or target, so duplicate checks never treat
            // two of them as the same history entry.
            return false;
        }

        /// <summary>
        /// Determines whether the origin of this object also stores the data of the passed object.
        /// As Text Items are always different, this is always false.
        /// </summary>
        /// <param name="toCompare">The to compare.</param>
        /// <returns>
        /// 	<c>true</c> if [has same target] [the specified to compare]; otherwise, <c>false</c>.
        /// </returns>
        public override bool HasSameTarget(UndoItem toCompare)
        {
            return false;
        }
        #endregion UndoItem
    }
}
