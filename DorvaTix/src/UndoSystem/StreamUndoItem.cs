using System;
using System.IO;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Abstract base class for all undo information related to streams.
    /// </summary>
    public abstract class StreamUndoItem : UndoItem
    {
        public StreamUndoItem(Stream source)
        {
            // Every stream item needs a stream, because StoresDataFrom and the subclasses use
            // Source without checking it.
            if (source == null)
                throw new ArgumentNullException();

            this.Source = source;
        }

        public Stream Source { get; private set; }

        /// <summary>
        /// Determines whether the origin of this object also stores the data of the passed object.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// 	<c>true</c> if [stores data from] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
        public override bool StoresDataFrom(object source)
        {
            // This is a reference comparison. Only the same stream instance matches, not another
            // stream with equal content.
            return (this.Source == source);
        }
    }
}
