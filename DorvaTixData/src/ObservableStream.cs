/*
 * Wraps another stream and reports each change to content or length before passing it on. Reads,
 * seeks, position changes and flushes go straight to the wrapped stream without notice. Write and
 * SetLength first raise StreamChanging through InternalOnStreamChanging and only then call the
 * inner stream, so handlers run while the old bytes and length are still in place.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DorvaTix.Data
{
  /// <summary>
  /// A stream that raises event when its changed.
  /// </summary>
  public class ObservableStream:Stream, INotifyStreamChanging
  {
    /// <summary>
    /// A null stream throws before anything is stored; the wrapped stream stays fixed for this
    /// wrapper's lifetime because the setter is private.
    /// </summary>
    public ObservableStream(Stream stream)
    {
      if (stream == null)
        throw new ArgumentNullException();

      Stream = stream;
    }

    public Stream Stream { get; private set; }

    public override bool CanRead
    {
      get { return Stream.CanRead; }
    }

    public override bool CanSeek
    {
      get { return Stream.CanSeek; }
    }

    public override bool CanWrite
    {
      get { return Stream.CanWrite; }
    }

    public override void Flush()
    {
      Stream.Flush();
    }

    public override long Length
    {
      get { return Stream.Length; }
    }

    public override long Position
    {
      get
      {
        return Stream.Position;
      }
      set
      {
        Stream.Position = value;
      }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      return Stream.Read(buffer, offset, count);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
      return Stream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
      // If a handler throws, the exception propagates and the length is never changed.
      InternalOnStreamChanging(new StreamLengthChangingEventArgs(this, value));
      Stream.SetLength(value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      // Same order as SetLength: a handler that throws stops the write. The args are built from
      // the caller's buffer, offset and count.
      InternalOnStreamChanging(new StreamWriteEventArgs(this, buffer, offset, count));
      Stream.Write(buffer, offset, count);
    }

    private StreamChangingEventHandler fStreamChanging;
    public event StreamChangingEventHandler StreamChanging
    {
      add
      {
        var current = fStreamChanging;
        StreamChangingEventHandler next;
        do
        {
          next = current;
          var updated = (StreamChangingEventHandler)Delegate.Combine(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fStreamChanging, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
      remove
      {
        var current = fStreamChanging;
        StreamChangingEventHandler next;
        do
        {
          next = current;
          var updated = (StreamChangingEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fStreamChanging, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
    }

    /// <summary>
    /// Virtual so a subclass can intercept every change notice; the handler field is copied before
    /// the null check.
    /// </summary>
    protected virtual void InternalOnStreamChanging(StreamChangingEventArgs args)
    {
      var handler = fStreamChanging;
      if (handler != null)
      {
        handler(this, args);
      }
    }
  }
}
