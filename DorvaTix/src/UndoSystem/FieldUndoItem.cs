using System;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Undoable Field Class.
    /// </summary>
    public class FieldUndoItem<T> : UndoItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldUndoItem<![CDATA[<T>]]>"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public FieldUndoItem(Undoable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException();

            this.Source = source;
            // Captures the value current at construction. Undoable.Value creates this item before
            // assigning, so this is the value from before the change.
            this.Value = source.Value;
        }

        /// <summary>
        /// The undoable source.
        /// </summary>
        /// <value>The source.</value>
        public Undoable<T> Source { get; private set; }

        /// <summary>
        /// The value of this instance.
        /// </summary>
        /// <value>The value.</value>
        public T Value { get; private set; }

        #region UndoItem Members
        /// <summary>
        /// Performs the actual item execution.
        /// </summary>
        /// <param name="aCaller">The base source.</param>
        public override void Execute(UndoStore aCaller)
        {
            // Assigning through Value records a new item whenever Undoable<T>.UndoManager is set,
            // so the restore itself is recorded too.
            this.Source.Value = this.Value;
        }

        /// <summary>
        /// Determines whether the target of this object has the same target, that the passed object has.
        /// </summary>
        /// <param name="toCompare">The to compare.</param>
        /// <returns>
        /// 	<c>true</c> if [has same target] [the specified to compare]; otherwise, <c>false</c>.
        /// </returns>
        public override bool HasSameTarget(UndoItem toCompare)
        {
            // Matches only the same Undoable instance wrapped in an item of the same T. Stored
            // values are ignored.
            return (toCompare is FieldUndoItem<T>) && ((FieldUndoItem<T>)toCompare).Source == this.Source;
        }

        /// <summary>
        /// Determines whether the origin of this object also stores the data of the passed object.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// 	<c>true</c> if [stores data from] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
        public override bool StoresDataFrom(object source)
        {
            // Compares against the Undoable wrapper by reference, not against the value it holds.
            return (this.Source == source);
        }
        #endregion
    }
}
