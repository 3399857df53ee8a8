using System;
using System.IO;
using DorvaTix.UndoSystem.Interfaces;
using DorvaTix.UndoSystem;

namespace DorvaTix.Data
{
    public abstract class StreamChangingEventArgs : NotifyChangingEventArgs
    {
        /// <summary>
        /// Reads the stream's current length, so it must be called before the change reaches the
        /// stream.
        /// </summary>
        protected internal abstract StreamUndoItem GetUndoData();

        public StreamChangingEventArgs(object orSource)
            : base(orSource)
        {
            // Only Stream sources are accepted, because derived classes cast OrignalSource to
            // Stream.
            if ((orSource is Stream) == false)
            {
                throw new ArgumentOutOfRangeException("orSource", "Originator must be a Stream object");
            }
        }

        /// <summary>
        /// Gets/sets whether the change is appended to the end of the stream.
        /// </summary>
        public bool IsAppend { get; set; }
    }
}
