/*
 * Relays an UndoStore's UndoStoreChanged event to listeners through the WPF weak event pattern, so
 * the store does not keep a registered listener alive. The static AddListener and RemoveListener
 * methods use a single manager that CurrentManager fetches or creates. The WeakEventManager base
 * calls StartListening and StopListening to attach and detach the handler on the store.
 * UndoStoreChanged forwards each event with DeliverEvent.
 */
using System;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    public class UndoStoreChangedEventManager : WeakEventManager
    {
        #region Singleton
        private static UndoStoreChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(UndoStoreChangedEventManager);
                UndoStoreChangedEventManager manager =
                    (UndoStoreChangedEventManager)GetCurrentManager(managerType);

                // at first use, create and register a new manager
                if (manager == null)
                {
                    manager = new UndoStoreChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }
        #endregion

        public static void AddListener(UndoStore source, IWeakEventListener listener)
        {
            if (!Environment.HasShutdownStarted)
                CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(UndoStore source, IWeakEventListener listener)
        {
            if (!Environment.HasShutdownStarted)
                CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(Object source)
        {
            // The cast holds because AddListener only accepts an UndoStore as the source.
            UndoStore instance = (UndoStore)source;
            instance.UndoStoreChanged += new UndoStoreHandler(UndoStoreChanged);
        }

        protected override void StopListening(Object source)
        {
            UndoStore instance = (UndoStore)source;
            instance.UndoStoreChanged -= this.UndoStoreChanged;
        }

        void UndoStoreChanged(Object sender, UndoStoreEventArgs e)
        {
            // DeliverEvent calls ReceiveWeakEvent on each live listener registered for this
            // sender.
            DeliverEvent(sender, e);
        }
    }
}
