/*
 * Checks how stream change arguments decide IsAppend from the stream's position and length, and
 * which undo item each one makes. Appends and growth make a SetLengthStreamUndoItem holding the
 * old length; other changes make a WriteToStreamUndoItem.
 */
using System;
using System.IO;
using DorvaTix.Data;
using DorvaTix.UndoSystem;
using Xunit;

namespace DorvaTix.Tests
{
    public class UndoSystemTests
    {
        [Fact]
        public void StreamChangeArgsTellAppendsAndMakeTheirUndoData()
        {
            var stream = new MemoryStream();
            stream.Write(new byte[] { 1, 2, 3, 4, 5 });

            // A buffer offset equal to the stream's length does not make a write at 2 an append.
            stream.Position = 2;
            // Offset 5 and count 2 describe the buffer; the write starts at position 2 in a 5-byte
            // stream, so it overwrites.
            var overwrite = new StreamWriteEventArgs(stream, new byte[8], 5, 2);
            Assert.False(overwrite.IsAppend);
            StreamUndoItem kept = Assert.IsType<WriteToStreamUndoItem>(overwrite.GetUndoData());
            // Making the undo data leaves the stream's position where it was.
            Assert.Equal(2, stream.Position);
            Assert.True(kept.StoresDataFrom(stream));
            // HasSameTarget is false even when an item is compared with itself.
            Assert.False(kept.HasSameTarget(kept));

            stream.Position = 5;
            var append = new StreamWriteEventArgs(stream, new byte[8], 0, 2);
            Assert.True(append.IsAppend);
            // Writing at position 5, the end, is an append; undoing it sets the length back to 5.
            Assert.Equal(5, Assert.IsType<SetLengthStreamUndoItem>(append.GetUndoData()).Length);

            var grow = new StreamLengthChangingEventArgs(stream, 9);
            Assert.True(grow.IsAppend);
            Assert.Equal(5, Assert.IsType<SetLengthStreamUndoItem>(grow.GetUndoData()).Length);
            // A new length equal to the current 5 is not an append.
            Assert.False(new StreamLengthChangingEventArgs(stream, 5).IsAppend);
            var cut = new StreamLengthChangingEventArgs(stream, 3);
            Assert.False(cut.IsAppend);
            // Cutting to 3 makes a WriteToStreamUndoItem instead, and again leaves Position at 5.
            Assert.IsType<WriteToStreamUndoItem>(cut.GetUndoData());
            Assert.Equal(5, stream.Position);

            // A source that is not a stream is rejected at construction.
            Assert.Throws<ArgumentOutOfRangeException>(() => new StreamWriteEventArgs(new object(), new byte[1], 0, 1));
        }
    }
}
