using System;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Class for storing automatically undoable standard types.
    /// </summary>
    /// <example>
    /// <code>
    /// Undoable<![CDATA[<String>]]> testUndo;
    /// UndoStore undoManager = new UndoStore();
    /// Undoable<![CDATA[<String>]]>.UndoManager = undoManager;
    /// testUndo.Value = "initialvalue";
    /// testUndo.Value = "changedvalue";
    /// undoManager.Undo();
    /// //testUndo.Value is again "initialvalue"
    /// </code>
    /// </example>
    public class Undoable<T>
    {
        #region members
        private T fValue;

        /// <summary>
        /// Static UndoManager, that should be used for all instances.
        /// </summary>
        /// <value>The undo manager.</value>
        public static UndoStore UndoManager { get; set; }

        #endregion members

        #region overrides
        /// <summary>
        /// Indicates whether the current object is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// true if the current instance is equal to the specified object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality and hashing use the wrapped value, so an Undoable compares equal to another
            // Undoable or to a plain T that holds the same value.
            Undoable<T> other = obj as Undoable<T>;
            return Object.Equals(this.fValue, other != null ? other.fValue : obj);
        }

        public override int GetHashCode()
        {
            return this.fValue == null ? 0 : this.fValue.GetHashCode();
        }

        public override string ToString()
        {
            return this.fValue == null ? String.Empty : this.fValue.ToString();
        }
        #endregion

        #region casts
        public static implicit operator T(Undoable<T> value)
        {
            return value.fValue;
        }
        #endregion

        #region properties
        /// <summary>
        /// Undoable Value
        /// </summary>
        public T Value
        {
            get
            {
                return fValue;
            }
            set
            {
                // UndoManager is static per closed type, so Undoable<int> and Undoable<String>
                // each need their own store. Without one, assignments are not recorded.
                if (UndoManager != null)
                {
                    // FieldUndoItem reads Value in its constructor, so this must run before the
                    // assignment to capture the old value. Every assignment is recorded, even one
                    // that keeps the same value.
                    UndoManager.AddToUndoList(new FieldUndoItem<T>(this));
                }
                this.fValue = value;
            }
        }
        #endregion
    }
}
