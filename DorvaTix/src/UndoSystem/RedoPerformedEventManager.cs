using System;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// This is the WeakEventManager you should use when you wand to subscribe to the RedoPerformed event.
    /// By using a WeakEventManager you prevent accidental memory leaks that can occur even in the normal 
    /// event subscription.
    /// </summary>
    public class RedoPerformedEventManager : WeakEventManager
    {
        /// <summary>
        /// The current WeakEventManager for the RedoPerformed event.
        /// </summary>
        private static RedoPerformedEventManager CurrentManager
        {
            // One manager per type is created lazily and registered with the WeakEventManager
            // base, so all listeners share it.
            get
            {
                Type type = typeof(RedoPerformedEventManager);
                RedoPerformedEventManager manager = (RedoPerformedEventManager)GetCurrentManager(type);

                // at first use, create and register a new manager
                if (manager == null)
                {
                    manager = new RedoPerformedEventManager();
                    SetCurrentManager(type, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// Subscribes listener to the event of the WeakEventManager.
        /// </summary>
        /// <param name="source">The UndoStore you want to subscribe to.</param>
        /// <param name="listener">The listener you want to subscribe to the event.</param>
        public static void AddListener(UndoStore source, IWeakEventListener listener)
        {
            // Once shutdown has started, the call is ignored rather than creating a manager.
            if (!Environment.HasShutdownStarted)
            {
                CurrentManager.ProtectedAddListener(source, listener);
            }
        }

        /// <summary>
        /// Unsubscribes a listener from the RedoPerformed event.
        /// </summary>
        /// <param name="source">The UndoStore you want to unsubscribe to.</param>
        /// <param name="listener">The listener you want to unsubscribe from the event.</param>
        public static void RemoveListener(UndoStore source, IWeakEventListener listener)
        {
            if (!Environment.HasShutdownStarted)
            {
                // Also skipped during shutdown, so a listener removed then is left as it was.
                CurrentManager.ProtectedRemoveListener(source, listener);
            }
        }

        /// <summary>
        /// This will start source as a listener.
        /// </summary>
        /// <param name="source">The UndoStore you want to listen to.</param>
        protected override void StartListening(object source)
        {
            // Sources only arrive through AddListener, which takes an UndoStore, so the cast
            // holds. Any other object would throw InvalidCastException.
            UndoStore typedSource = (UndoStore)source;

            // The store holds only this manager's delegate. The listener is reached through the
            // manager, so it can still be collected.
            typedSource.RedoPerformed += new UndoStoreHandler(RedoPerformed);
        }

        /// <summary>
        /// This will stop the source from being a listener.
        /// </summary>
        /// <param name="source">The UndoStore you want to stop from listening.</param>
        protected override void StopListening(object source)
        {
            UndoStore typedSource = (UndoStore)source;

            // A new delegate instance still removes the one added in StartListening, because
            // delegates compare by target and method.
            typedSource.RedoPerformed -= new UndoStoreHandler(RedoPerformed);
        }

        /// <summary>
        /// This will deliver the event to the subscribers.
        /// </summary>
        /// <param name="sender">The sender of the event, this needs to be an UndoStore.</param>
        /// <param name="e">The event arguments of the event that need be of the type UndoStoreEventArgs.</param>
        private void RedoPerformed(object sender, UndoStoreEventArgs e)
        {
            // Forwards to every still-alive listener of this sender through its ReceiveWeakEvent.
            DeliverEvent(sender, e);
        }
    }
}
