/*
 * Delivers the before-change CollectionChanging event to weak listeners: StartListening and
 * StopListening attach and detach one handler per source as the base class decides, and that
 * handler relays each event through DeliverEvent to the registered listeners that have not been
 * collected.
 */
using System;
using System.Windows;
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.Data.EventManagers
{
  public class CollectionChangingEventManager : WeakEventManager
  {
    static CollectionChangingEventManager CurrentManager
    {
      get
      {
        var managerType = typeof(CollectionChangingEventManager);
        var manager = (CollectionChangingEventManager)GetCurrentManager(managerType);
        if (manager == null)
        {
          manager = new CollectionChangingEventManager();
          SetCurrentManager(managerType, manager);
        }
        return manager;
      }
    }

    public static void AddListener(INotifyCollectionChanging source, IWeakEventListener listener)
    {
      // Registration is dropped once shutdown has started.
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedAddListener(source, listener);
    }

    public static void RemoveListener(INotifyCollectionChanging source, IWeakEventListener listener)
    {
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedRemoveListener(source, listener);
    }

    protected override void StartListening(object source)
    {
      var iSource = (INotifyCollectionChanging)source;
      iSource.CollectionChanging += iSource_CollectionChanging;
    }

    /// <summary>
    /// Sender and args pass through untouched, so listeners see the collection and the pending
    /// change while ObservedCollection has not yet applied it.
    /// </summary>
    void iSource_CollectionChanging(object sender, DorvaTix.UndoSystem.Interfaces.CollectionChangingEventArgs e)
    {
      DeliverEvent(sender, e);
    }

    protected override void  StopListening(object source)
    {
      var iSource = (INotifyCollectionChanging)source;
      iSource.CollectionChanging -= iSource_CollectionChanging;
    }
  }
}
