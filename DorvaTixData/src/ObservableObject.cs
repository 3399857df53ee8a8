/*
 * Base for observable objects: it raises PropertyChanged for itself only, while its changing
 * notifications can travel to owners. OnPropertyChanging builds args and hands them to
 * EventEngine, which calls this object's IOnChanging methods and then those of each owner above
 * it. The IOnChanging methods are the entry points EventEngine uses at every level. RegisterChild
 * and UnRegisterChild set and clear a child's Owner, which is the link EventEngine follows.
 */
using System;
using System.ComponentModel;
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.Data
{
  public class ObservableObject : INotifyPropertyChanged, DorvaTix.UndoSystem.Interfaces.INotifyPropertyChanging, INotifyCollectionChanging, INotifyStreamChanging, IOnChanging
  {
    /// <summary>
    /// Each event keeps its delegate in a field and updates it with a compare-and-swap loop instead
    /// of a lock.
    /// </summary>
    private DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler fPropertyChanging;
    public event DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler PropertyChanging
    {
      add
      {
        var current = fPropertyChanging;
        DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler next;
        do
        {
          // Example: thread A reads list L and builds L+X; if thread B stores L+Y first,
          // CompareExchange returns L+Y, which differs from L, so A retries and stores L+Y+X,
          // losing neither handler.
          next = current;
          var updated = (DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler)Delegate.Combine(next,value);
          current = System.Threading.Interlocked.CompareExchange (ref fPropertyChanging, updated, next);
        }
        while (!ReferenceEquals(current,next));
      }
      remove
      {
        var current = fPropertyChanging;
        DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler next;
        do
        {
          next = current;
          // Delegate.Remove takes out the last occurrence of the given handler; removing one that
          // was never added leaves the list unchanged.
          var updated = (DorvaTix.UndoSystem.Interfaces.PropertyChangingEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fPropertyChanging, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
    }
    
    private NotifyCollectionChangingEventHandler fCollectionChanging;
    public event NotifyCollectionChangingEventHandler CollectionChanging
    {
      add
      {
      var current = fCollectionChanging;
      NotifyCollectionChangingEventHandler next;
        do
        {
          next = current;
          var updated = (NotifyCollectionChangingEventHandler)Delegate.Combine(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCollectionChanging, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
      remove
      {
      var current = fCollectionChanging;
      NotifyCollectionChangingEventHandler next;
        do
        {
          next = current;
          var updated = (NotifyCollectionChangingEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCollectionChanging, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
    }
    
    private PropertyChangedEventHandler fPropertyChanged;
    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
      var current = fPropertyChanged;
      PropertyChangedEventHandler next;
        do
        {
          next = current;
          var updated = (PropertyChangedEventHandler)Delegate.Combine(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fPropertyChanged, updated, next);
        }
        while (!ReferenceEquals(current,next));
      }
      remove
      {
      var current = fPropertyChanged;
      PropertyChangedEventHandler next;
        do
        {
          next = current;
          var updated = (PropertyChangedEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fPropertyChanged, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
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
        while (!ReferenceEquals(current,next));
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
    /// Null is ignored. The child's own setter decides the rest: an OwnedObject already owned by a
    /// different object throws ArgumentException.
    /// </summary>
    protected virtual void RegisterChild(IOwnedObject child)
    {
      if (child != null)
      {
        child.Owner = this;
      }
    }

    /// <summary>
    /// Null is ignored; a child whose Owner is not this object raises ArgumentException, so each
    /// unregister must match an earlier RegisterChild.
    /// </summary>
    protected virtual void UnRegisterChild(IOwnedObject child)
    {
      if (child != null)
      {
        if (child.Owner == this)
        {
          child.Owner = null;
        }
        else
        {
          throw new ArgumentException("The parameter child expects an object that was previously added using RegisterChild!");
        }
      }
    }
    
    /// <summary>
    /// Only local subscribers hear this; unlike the changing notification it does not climb to
    /// owners. The field is copied first so a concurrent unsubscribe cannot null it between the
    /// check and the call.
    /// </summary>
    protected internal virtual void OnPropertyChanged(string aName)
    {
      var changed = fPropertyChanged;

      if (changed != null)
      {
        changed(this, new PropertyChangedEventArgs(aName));
      } // end of if
    }

    /// <summary>
    /// The args carry the property name with old and new values; EventEngine calls this object's
    /// handler first, then each owner's in turn.
    /// </summary>
    protected virtual void OnPropertyChanging(string aProp, object aOld, object aNew)
    {
      EventEngine.OnPropertyChanging(this, new DorvaTix.UndoSystem.Interfaces.PropertyChangingEventArgs(this, aProp, aOld, aNew));
    }

    /// <summary>
    /// Reached from EventEngine both for this object's own changes and for changes climbing from
    /// objects it owns.
    /// </summary>
    void IOnChanging.OnPropertyChanging(DorvaTix.UndoSystem.Interfaces.PropertyChangingEventArgs e)
    {
      var handler = fPropertyChanging;
      if (null != handler)
      {
        handler(this, e);
      }
    }

    /// <summary>
    /// Goes through the virtual method so a subclass override also sees collection changes that
    /// climb from owned collections.
    /// </summary>
    void IOnChanging.OnCollectionChanging(DorvaTix.UndoSystem.Interfaces.CollectionChangingEventArgs e)
    {
      OnCollectionChanging(e);
    }

    /// <summary>
    /// Relays stream changes that reach this object to its StreamChanging subscribers, with this
    /// object as sender.
    /// </summary>
    void IOnChanging.OnStreamChanging(DorvaTix.Data.StreamChangingEventArgs e)
    {
      var handler = fStreamChanging;
      if (null != handler)
      {
        handler(this, e);
      }
    }

    protected virtual void OnCollectionChanging(DorvaTix.UndoSystem.Interfaces.CollectionChangingEventArgs e)
    {
      var handler = fCollectionChanging;
      if (null != handler)
      {
        handler(this, e);
      }
    }
  }
}
