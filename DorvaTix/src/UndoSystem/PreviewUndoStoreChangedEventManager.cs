/*
 * Relays an UndoStore's PreviewUndoStoreChanged event to listeners through the WPF weak event
 * pattern, so the store keeps no strong reference to them. The static AddListener and
 * RemoveListener methods go through one shared manager. The WeakEventManager base calls
 * StartListening and StopListening to hook and unhook the store's event. Each raised event is
 * handed on by DeliverEvent.
 */
using System;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    public class PreviewUndoStoreChangedEventManager : WeakEventManager
    {
        #region Singleton
        private static PreviewUndoStoreChangedEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(PreviewUndoStoreChangedEventManager);
                PreviewUndoStoreChangedEventManager manager =
                    (PreviewUndoStoreChangedEventManager)GetCurrentManager(managerType);

                // at first use, create and register a new manager
                if (manager == null)
                {
                    manager = new PreviewUndoStoreChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }
        #endregion

        public static void AddListener(UndoStore source, IWeakEventListener listener)
        {
            // While the process is shutting down, this call does nothing, so listeners are neither
            // added nor removed.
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
            UndoStore instance = (UndoStore)source;
            instance.PreviewUndoStoreChanged += new UndoStoreHandler(PreviewUndoStoreChanged);
        }

        protected override void StopListening(Object source)
        {
            UndoStore instance = (UndoStore)source;
            // Removing by method group matches the delegate added in StartListening, because both
            // bind the same method on this manager instance.
            instance.PreviewUndoStoreChanged -= this.PreviewUndoStoreChanged;
        }

        void PreviewUndoStoreChanged(Object sender, UndoStoreEventArgs e)
        {
            DeliverEvent(sender, e);
        }
    }
}
