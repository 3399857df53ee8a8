using System;
using System.IO;
using DorvaTix.UndoSystem;

namespace DorvaTix.Data
{
    public class StreamLengthChangingEventArgs : StreamChangingEventArgs
    {
        public StreamLengthChangingEventArgs(Object orSource, Int64 length)
            : base(orSource)
        {
            this.Length = length;
            // Only growing the stream counts as an append. An equal or smaller length does not.
            this.IsAppend = ((Stream)orSource).Length < this.Length;
        }

        /// <summary>
        /// Gets/sets the new length of the current stream.
        /// </summary>
        public Int64 Length { get; set; }

        protected internal override StreamUndoItem GetUndoData()
        {
            Stream str = (this.OrignalSource as Stream);

            // Undoing a growth cuts the stream back to its length before the change.
            if (this.IsAppend)
            {
                return new SetLengthStreamUndoItem(str, str.Length);
            }
            else
            {
                // Truncation passes the cut-off position and byte count as Int32. For example,
                // length 200 cut to 150 passes 150 and 50. A target above Int32.MaxValue throws
                // instead.
                if (this.Length > Int32.MaxValue)
                {
                    throw new IOException("Length of stream to long for storing undo data.");
                }

                return new WriteToStreamUndoItem(str, (Int32)this.Length, (Int32)(str.Length - this.Length));
            }
        }
    }
}
