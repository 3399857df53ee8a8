/*
 * Lets listeners receive CascadedCollectionChanged through WPF's weak event pattern, so
 * subscribing does not keep the listener alive. AddListener and RemoveListener go to one manager
 * per thread. The base class calls StartListening for a source's first listener and StopListening
 * after its last, and the single hooked handler forwards each event to whichever listeners are
 * still alive.
 */
using System;
using System.Windows;

namespace DorvaTix.Data.EventManagers
{
  public class CascadedCollectionChangedEventManager : WeakEventManager
  {
    /// <summary>
    /// Created lazily on first use and stored with SetCurrentManager under its own type, so later
    /// calls find the same instance.
    /// </summary>
    static CascadedCollectionChangedEventManager CurrentManager
    {
      get
      {
        Type managerType = typeof(CascadedCollectionChangedEventManager);
        CascadedCollectionChangedEventManager manager = (CascadedCollectionChangedEventManager)GetCurrentManager(managerType);
        if (manager == null)
        {
          manager = new CascadedCollectionChangedEventManager();
          SetCurrentManager(managerType, manager);
        }
        return manager;
      }
    }

    public static void AddListener(ICascadedNotifyCollectionChanged source, IWeakEventListener listener)
    {
      // Once shutdown has begun, adding and removing are silently skipped.
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedAddListener(source, listener);
    }

    public static void RemoveListener(ICascadedNotifyCollectionChanged source, IWeakEventListener listener)
    {
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedRemoveListener(source, listener);
    }

    protected override void StartListening(object source)
    {
      ICascadedNotifyCollectionChanged iSource = (ICascadedNotifyCollectionChanged)source;
      iSource.CascadedCollectionChanged += iSource_CascadedCollectionChanged;
    }

    void iSource_CascadedCollectionChanged(object sender, CascadedCollectionChangedEventArgs e)
    {
      DeliverEvent(sender, e);
    }

    protected override void StopListening(object source)
    {
      ICascadedNotifyCollectionChanged iSource = (ICascadedNotifyCollectionChanged)source;
      iSource.CascadedCollectionChanged -= iSource_CascadedCollectionChanged;
    }
  }
}
