using System;
using DorvaTix.UndoSystem;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Class for setting the length of a stream to a smaller value, than the value when this instance was created.
    /// </summary>
    public class SetLengthStreamUndoItem : StreamUndoItem
    {
        public SetLengthStreamUndoItem(System.IO.Stream stream, Int64 length)
            : base(stream)
        {
            this.Length = length;
        }

        /// <summary>
        /// Gets the new length of the current stream.
        /// </summary>
        public Int64 Length { get; private set; }

        #region UndoItem Members

        /// <summary>
        /// Performs the actual item execution.
        /// </summary>
        /// <param name="aCaller">The base source.</param>
        public override void Execute(UndoStore aCaller)
        {
            // Restores by setting the stream to Length, which discards any data beyond that point.
            this.Source.SetLength(this.Length);
        }

        public override Boolean HasSameTarget(UndoItem toCompare)
        {
            if (toCompare is SetLengthStreamUndoItem)
            {
                SetLengthStreamUndoItem sluItem = (SetLengthStreamUndoItem)toCompare;
                // Items match only on the same stream instance with the same length. For example,
                // lengths 100 and 120 on one stream stay separate entries.
                return (sluItem.Source == this.Source) && (sluItem.Length == this.Length);
            }
            return false;
        }
        #endregion
    }
}
