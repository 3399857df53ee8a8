using System;
using System.IO;
using DorvaTix.Data;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Undo data for a change that overwrites or cuts off bytes of a stream: made before the
    /// change, it keeps those bytes, where they stand and the stream's length.
    /// </summary>
    public class WriteToStreamUndoItem : StreamUndoItem
    {
        private Int64 fPosition;
        private byte[] fData;
        private Int64 fLength;

        /// <summary>
        /// Keeps the count bytes from position on, as far as the stream holds them. The stream's
        /// position is left as it was.
        /// </summary>
        public WriteToStreamUndoItem(Stream stream, Int64 position, Int32 count)
            : base(stream)
        {
            fPosition = position;
            fLength = stream.Length;
            fData = new byte[Math.Max(0, Math.Min(count, fLength - position))];
            Int64 current = stream.Position;
            stream.Position = position;
            stream.ReadExactly(fData, 0, fData.Length);
            stream.Position = current;
        }

        /// <summary>
        /// Keeps the bytes that the write will overwrite at the stream's position.
        /// </summary>
        public WriteToStreamUndoItem(StreamWriteEventArgs args)
            : this((Stream)args.OrignalSource, ((Stream)args.OrignalSource).Position, args.Count)
        {
        }

        #region UndoItem Members

        /// <summary>
        /// Writes the kept bytes back and restores the length, through the source stream, so the
        /// store records the redo. Both changes are recorded as one group.
        /// </summary>
        public override void Execute(UndoStore aCaller)
        {
            aCaller.BeginUndoGroup();
            try
            {
                if (fData.Length > 0)
                {
                    this.Source.Position = fPosition;
                    this.Source.Write(fData, 0, fData.Length);
                }
                if (this.Source.Length != fLength)
                    this.Source.SetLength(fLength);
            }
            finally
            {
                aCaller.EndUndoGroup();
            }
        }

        /// <summary>
        /// Always different, so no later write is merged away into an earlier one.
        /// </summary>
        public override Boolean HasSameTarget(UndoItem toCompare)
        {
            return false;
        }
        #endregion
    }
}
