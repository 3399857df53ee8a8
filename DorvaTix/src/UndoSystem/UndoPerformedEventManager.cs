using System;
using System.Windows;

namespace DorvaTix.UndoSystem
{
	/// <summary>
	/// This is the WeakEventManager you should use when you wand to subscribe to the UndoPerformed event.
	/// By using a WeakEventManager you prevent accidental memory leaks that can occur even in the normal 
	/// event subscription.
	/// </summary>
	public class UndoPerformedEventManager : WeakEventManager
	{
		/// <summary>
		/// The current WeakEventManager for the UndoPerformed event.
		/// </summary>
		private static UndoPerformedEventManager CurrentManager
		{
			// One manager per type is created on first use and registered, so every later call
			// gets that same instance.
			get
			{
				var type = typeof(UndoPerformedEventManager);
				var result = (UndoPerformedEventManager)GetCurrentManager(type);
				if (result == null)
				{
					result = new UndoPerformedEventManager();
					SetCurrentManager(type, result);
				}
				return result;
			}
		}

		/// <summary>
		/// Subscribes listener to the event of the WeakEventManager.
		/// </summary>
		/// <param name="source">The UndoStore you want to subscribe to.</param>
		/// <param name="listener">The listener you want to subscribe to the event.</param>
		public static void AddListener(UndoStore source, IWeakEventListener listener)
		{
			// Once shutdown has started, subscribing is silently skipped and no manager is
			// created.
			if (!Environment.HasShutdownStarted)
			{
				CurrentManager.ProtectedAddListener(source, listener);
			}
		}
	
		/// <summary>
		/// Unsubscribes a listener from the UndoPerformed event.
		/// </summary>
		/// <param name="source">The UndoStore you want to unsubscribe to.</param>
		/// <param name="listener">The listener you want to unsubscribe from the event.</param>
		public static void RemoveListener(UndoStore source, IWeakEventListener listener)
		{
			if (!Environment.HasShutdownStarted)
			{
				CurrentManager.ProtectedRemoveListener(source, listener);
			}
		}

		/// <summary>
		///	This will start source as a listener.
		/// </summary>
		/// <param name="source">The UndoStore you want to listen to.</param>
		protected override void StartListening(object source)
		{
			// AddListener only accepts an UndoStore, so this cast holds for sources added through
			// it.
			var typedSource = (UndoStore)source;
			// The manager holds the strong subscription rather than the listener, so the store
			// does not keep the listener alive.
			typedSource.UndoPerformed += this.UndoPerformed;
		}

		/// <summary>
		/// This will stop the source from being a listener.
		/// </summary>
		/// <param name="source">The UndoStore you want to stop from listening.</param>
		protected override void StopListening(object source)
		{
			var typedSource = (UndoStore)source;
			typedSource.UndoPerformed -= this.UndoPerformed;
		}

		/// <summary>
		/// This will deliver the event to the subscribers.
		/// </summary>
		/// <param name="sender">The sender of the event, this needs to be an UndoStore.</param>
		/// <param name="e">The event arguments of the event that need be of the type UndoStoreEventArgs.</param>
		private void UndoPerformed(object sender, UndoStoreEventArgs e)
		{
			// Hands the event to each listener registered for this sender that is still alive.
			DeliverEvent(sender, e);
		}
	}
}
