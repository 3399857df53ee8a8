/*
 * Weak-event bridge for CascadedPropertyChanged: listeners register through the static methods
 * without the source holding them strongly. The base WeakEventManager subscribes to a source once,
 * on its first listener, unsubscribes after the last, and passes every raised event to the
 * listeners still alive.
 */
using System;
using System.Windows;

namespace DorvaTix.Data.EventManagers
{
  public class CascadedPropertyChangedEventManager : WeakEventManager
  {
    /// <summary>
    /// One instance is kept in the WPF current-manager table and is made on the first request.
    /// </summary>
    static CascadedPropertyChangedEventManager CurrentManager
    {
      get
      {
        var managerType = typeof(CascadedPropertyChangedEventManager);
        var manager = (CascadedPropertyChangedEventManager)GetCurrentManager(managerType);
        if (manager == null)
        {
          manager = new CascadedPropertyChangedEventManager();
          SetCurrentManager(managerType, manager);
        }
        return manager;
      }
    }

    public static void AddListener(INotifyCascadedPropertyChanged source, IWeakEventListener listener)
    {
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedAddListener(source, listener);
    }

    public static void RemoveListener(INotifyCascadedPropertyChanged source, IWeakEventListener listener)
    {
      // Once the runtime is shutting down, registration requests do nothing rather than touch the
      // manager.
      if (!Environment.HasShutdownStarted)
        CurrentManager.ProtectedRemoveListener(source, listener);
    }

    protected override void StartListening(object source)
    {
      var iSource = (INotifyCascadedPropertyChanged)source;
      iSource.CascadedPropertyChanged += iSource_CascadedPropertyChanged;
    }

    void iSource_CascadedPropertyChanged(object sender, CascadedPropertyChangedEventArgs e)
    {
      DeliverEvent(sender, e);
    }

    protected override void  StopListening(object source)
    {
      var iSource = (INotifyCascadedPropertyChanged)source;
      iSource.CascadedPropertyChanged -= iSource_CascadedPropertyChanged;
    }
  }
}
