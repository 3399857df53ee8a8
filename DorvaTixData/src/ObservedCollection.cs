/*
 * Collections that keep their items' Owner tied to the collection's own owner and announce each
 * change before it happens. ObservedCollection<T,Y> overrides every ObservableCollection mutation:
 * it raises CollectionChanging to local subscribers and up the owner chain through EventEngine,
 * performs the base change, and assigns or clears item owners. The Direct variants make the same
 * change and ownership updates without the Changing event. CascadedObservedCollection<T> also
 * sends after-the-fact cascaded notices that climb the owner chain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DorvaTix.UndoSystem.Interfaces;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Collections;
using DorvaTix.Data.EventManagers;
using System.Windows;

namespace DorvaTix.Data
{
  /// <summary>
  /// Y is the owner type. Items implementing IOwnedObject receive that same owner rather than the
  /// collection, so walking up from an item skips the collection.
  /// </summary>
  public class ObservedCollection<T, Y> : ObservableCollection<T>, IOwnedObject<Y>, IOwnedObject, INotifyCollectionChanging
  {

    public ObservedCollection()
    {
    }

    public ObservedCollection(Y owner)
    {
      fOwner = owner;
    }

    /// <summary>
    /// The owner goes into the field, not through the Owner setter, so this constructor does not
    /// itself give the copied items an owner.
    /// </summary>
    public ObservedCollection(Y owner, List<T> toCopyFrom)
        :base(toCopyFrom)
    {
      fOwner = owner;
    }
    
    Y fOwner;

    [XmlIgnore]
    public virtual Y Owner
    {
      get
      {
        return fOwner;
      }
      // Pushes the new owner to every IOwnedObject item, or null to release them all. An
      // OwnedObject item that already has a different owner throws partway through, after the
      // collection's owner and earlier items have already changed.
      set
      {
        fOwner = value;

        foreach (var item in this)
        {
          IOwnedObject owned = item as IOwnedObject;
          if (owned != null)
          {
            owned.Owner = value;
          }
        }
      }
    }

    object IOwnedObject.Owner
    {
      get
      {
        return Owner;
      }
      set
      {
        // A value that is not a Y makes the cast throw InvalidCastException.
        Owner = (Y)value;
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

    protected override void ClearItems()
    {
      // A copy of the items is taken first, so handlers get the list about to be cleared, with
      // index 0 and Reset, while the items and their owners are still intact.
      OnCollectionChanging(new List<T>(this), 0, NotifyCollectionChangedAction.Reset);
      foreach (var item in this)
      {
        IOwnedObject owned = item as IOwnedObject;
        if (owned != null)
        {
          owned.Owner = null;
        }
      }
      base.ClearItems();
    }

    /// <summary>
    /// Same release and base Reset as ClearItems but without the Changing event; in the cascaded
    /// subclass this path also sends no cascaded Reset.
    /// </summary>
    protected virtual void ClearItemsDirect()
    {
      foreach (var item in this)
      {
        IOwnedObject owned = item as IOwnedObject;
        if (owned != null)
        {
          owned.Owner = null;
        }
      }
      base.ClearItems();
    }

    protected override void InsertItem(int index, T item)
    {
      // The event runs before the insert, and the owner is set only after base.InsertItem has
      // raised CollectionChanged, so CollectionChanged handlers still see the item's previous
      // owner.
      OnCollectionChanging(item, index, NotifyCollectionChangedAction.Add);
      base.InsertItem(index, item);
      IOwnedObject owned = item as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = Owner;
      }
    }

    /// <summary>
    /// Skips only the Changing event; ownership, the base CollectionChanged and the derived class's
    /// cascaded notice still happen.
    /// </summary>
    protected virtual void InsertItemDirect(int index, T item)
    {
      base.InsertItem(index, item);
      IOwnedObject owned = item as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = Owner;
      }
    }

    protected override void MoveItem(int oldIndex, int newIndex)
    {
      // Moving keeps the item in the collection, so ownership is untouched; the args carry both
      // the old and the new index.
      OnCollectionChanging(this[oldIndex], oldIndex, newIndex, NotifyCollectionChangedAction.Move);
      base.MoveItem(oldIndex, newIndex);
    }

    protected virtual void MoveItemDirect(int oldIndex, int newIndex)
    {
      base.MoveItem(oldIndex, newIndex);
    }

    protected override void RemoveItem(int index)
    {
      var item = this[index];
      // The owner is cleared before base.RemoveItem, so CollectionChanged handlers see the removed
      // item already unowned, the reverse of insert.
      OnCollectionChanging(item, index, NotifyCollectionChangedAction.Remove);

      IOwnedObject owned = item as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = null;
      }
      base.RemoveItem(index);
    }

    protected virtual void RemoveItemDirect(int index)
    {
      IOwnedObject owned = this[index] as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = null;
      }
      base.RemoveItem(index);
    }

    protected override void SetItem(int index, T item)
    {
      var oitem = this[index];
      // The args carry the outgoing and incoming items. The old item is released before the base
      // replace and the new one owned after it, so putting the same item back at its index clears
      // and then restores its owner.
      OnCollectionChanging(oitem, item, index, NotifyCollectionChangedAction.Replace);
      IOwnedObject owned = this[index] as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = null;
      }
      base.SetItem(index, item);
      owned = item as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = Owner;
      }
    }

    protected virtual void SetItemDirect(int index, T item)
    {
      IOwnedObject owned = this[index] as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = null;
      }
      base.SetItem(index, item);
      owned = item as IOwnedObject;
      if (owned != null)
      {
        owned.Owner = Owner;
      }
    }

    protected virtual void OnCollectionChanging(T item, int index, NotifyCollectionChangedAction action)
    {
      InternalOnCollectionChanging(new  CollectionChangingEventArgs(this, item, index, action));
    }

    protected virtual void OnCollectionChanging(T item, int oldIndex, int index, NotifyCollectionChangedAction action)
    {
      InternalOnCollectionChanging(new CollectionChangingEventArgs(this, item, oldIndex, index, action));
    }

    protected virtual void OnCollectionChanging(T item, T newItem, int index, NotifyCollectionChangedAction action)
    {
      InternalOnCollectionChanging(new CollectionChangingEventArgs(this, item, newItem, index, action));
    }

    protected virtual void OnCollectionChanging(IList<T> items, int index, NotifyCollectionChangedAction action)
    {
      InternalOnCollectionChanging(new CollectionChangingEventArgs(this, (IList)items, index, action));
    }

    /// <summary>
    /// Local subscribers run first. The climb then starts at the collection's Owner, not the
    /// collection, and stops at once if that owner is not IOnChanging.
    /// </summary>
    private void InternalOnCollectionChanging(CollectionChangingEventArgs args)
    {
      var handler = fCollectionChanging;
      if (null != handler)
      {
        handler(this, args);
      }
      
      EventEngine.OnCollectionChanging(Owner as IOnChanging, args);
    }


    /// <summary>
    /// Walks up through IOwnedObject links and returns the first object of type T0, else null. An
    /// owner that is a T0 but not IOwnedObject is missed and ends the walk. Example: collection
    /// owned by A (IOwnedObject), A owned by B (T0) returns B.
    /// </summary>
    public T0 FindFirstOwner<T0>() where T0 : class
    {
      var currentOwner = Owner as IOwnedObject;
      while (currentOwner != null)
      {
        if (currentOwner is T0)
          return currentOwner as T0;
        else
          currentOwner = currentOwner.Owner as IOwnedObject;
      }
      return null;
    }

  }

  /// <summary>
  /// Fixes the owner type to object, for collections whose owner has no specific type.
  /// </summary>
  public class ObservedCollection<T> : ObservedCollection<T, object>
  {
    public ObservedCollection():base()
    {
    }

    public ObservedCollection(object owner):base(owner)
    {
    }

    public ObservedCollection(object owner, List<T> toCopyFrom):base(owner, toCopyFrom)
    {
    }
  }

  /// <summary>
  /// Adds after-change cascaded events: each non-Reset CollectionChanged and each ClearItems is
  /// sent upward through EventEngine starting at this collection, so its own cascaded subscribers
  /// hear it before owners do.
  /// </summary>
  public class CascadedObservedCollection<T> : ObservedCollection<T>, IOnCascadedChanged, INotifyCascadedPropertyChanged, ICascadedNotifyCollectionChanged
  {

    public CascadedObservedCollection()
    {
    }

    public CascadedObservedCollection(object owner)
        : base(owner)
    {
    }

    public CascadedObservedCollection(object owner, List<T> toCopyFrom)
        :base(owner, toCopyFrom)
    {
    }

    private NotifyCascadedCollectionChangedEventHandler fCascadedCollectionChanged;
    public event NotifyCascadedCollectionChangedEventHandler CascadedCollectionChanged
    {
      add
      {
        var current = fCascadedCollectionChanged;
        NotifyCascadedCollectionChangedEventHandler next;
        do
        {
          next = current;
          var updated = (NotifyCascadedCollectionChangedEventHandler)Delegate.Combine(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCascadedCollectionChanged, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
      remove
      {
        var current = fCascadedCollectionChanged;
        NotifyCascadedCollectionChangedEventHandler next;
        do
        {
          next = current;
          var updated = (NotifyCascadedCollectionChangedEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCascadedCollectionChanged, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
    }
    
    private CascadedPropertyChangedEventHandler fCascadedPropertyChanged;
    public event CascadedPropertyChangedEventHandler CascadedPropertyChanged
    {
      add
      {
        var current = fCascadedPropertyChanged;
        CascadedPropertyChangedEventHandler next;
        do
        {
          next = current;
          var updated = (CascadedPropertyChangedEventHandler)Delegate.Combine(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCascadedPropertyChanged, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
      remove
      {
        var current = fCascadedPropertyChanged;
        CascadedPropertyChangedEventHandler next;
        do
        {
          next = current;
          var updated = (CascadedPropertyChangedEventHandler)Delegate.Remove(next, value);
          current = System.Threading.Interlocked.CompareExchange(ref fCascadedPropertyChanged, updated, next);
        }
        while (!ReferenceEquals(current, next));
      }
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      // The cascaded Reset is sent once, after the items are gone. OnCollectionChanged skips
      // Reset, so this is the only cascaded Reset.
      NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
      CascadedCollectionChangedEventArgs e = new CascadedCollectionChangedEventArgs(this, args);

      EventEngine.OnCollectionChanged(this, e);
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      // Ordinary CollectionChanged subscribers hear the change before anything cascades. The
      // cascade then reaches this collection's own handlers and then each IOnCascadedChanged
      // owner.
      base.OnCollectionChanged(e);

      if (e.Action != NotifyCollectionChangedAction.Reset)
      {
        EventEngine.OnCollectionChanged(this, new CascadedCollectionChangedEventArgs(this, e));
      }
    }

    /// <summary>
    /// Called by EventEngine whenever this collection is on the climbing path, either for its own
    /// changes or from objects whose Owner is this collection. It only relays to local subscribers;
    /// EventEngine continues the climb.
    /// </summary>
    public void OnCascadedCollectionChanged(CascadedCollectionChangedEventArgs args)
    {
      var h = fCascadedCollectionChanged;
      if (h != null)
      {
        h(this, args);
      }
    }

    /// <summary>
    /// No code here creates cascaded property args; it relays the ones EventEngine passes while
    /// climbing from objects owned by this collection.
    /// </summary>
    public void OnCascadedPropertyChanged(CascadedPropertyChangedEventArgs args)
    {
      var h = fCascadedPropertyChanged;
      if (h != null)
      {
        h(this, args);
      }
    }
  }
}
