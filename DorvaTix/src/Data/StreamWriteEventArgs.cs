using System;
using System.IO;
using DorvaTix.UndoSystem;

namespace DorvaTix.Data
{
    public class StreamWriteEventArgs : StreamChangingEventArgs
    {
        byte[] fBuffer;

        public StreamWriteEventArgs(object orSource, byte[] buffer, int offset, int count)
            : base(orSource)
        {
            this.fBuffer = buffer;
            this.Offset = offset;
            this.Count = count;
            // This is true only when the write starts at the stream's end: its position equals its
            // length at construction time. For example, Length 100 and Position 100 gives true, and
            // Position 40 gives false. Offset is an index into buffer, not into the stream.
            this.IsAppend = ((Stream)this.OrignalSource).Length == ((Stream)this.OrignalSource).Position;
        }

        /// <summary>
        /// An array of bytes. This method copies count bytes from buffer to the current stream.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return this.fBuffer;
            }
            set
            {
                this.fBuffer = value;
            }
        }

        /// <summary>
        /// Gets/sets the zero based byte offset in buffer at which to begin copying bytes to the current stream.
        /// </summary>
        public Int32 Offset { get; set; }

        /// <summary>
        /// Gets/sets the number of bytes to be written to the current stream.
        /// </summary>
        public Int32 Count { get; set; }

        protected internal override StreamUndoItem GetUndoData()
        {
            Stream str = (this.OrignalSource as Stream);

            // Undoing an append only needs the stream cut back to its length before the write. Any
            // other write is handed to WriteToStreamUndoItem together with these args.
            if (this.IsAppend)
            {
                return new SetLengthStreamUndoItem(str, str.Length);
            }
            else
            {
                return new WriteToStreamUndoItem(this);
            }
        }
    }
}
