/*
 * Keeps a size-capped observable list of log items for WPF binding. WriteToLogAsync passes each
 * item through the default instance's preview event, then queues the add on a dispatcher, so the
 * list changes on that dispatcher's thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Windows;

using DorvaTix.LogService;

namespace DorvaTix.WPFLog {
	/// <summary>
	/// A false return vetoes the write; with several subscribers only the last one's result counts.
	/// </summary>
	public delegate Boolean LogItemEventHandler(object sender, LogItemEventArgs e);

	public class LogItemEventArgs : EventArgs {

		public LogItem Item { get; set; }

	}

	public class WPFLog : ILogService {
		public event LogItemEventHandler PreviewWriteToLog;

		private static WPFLog fDefault = new WPFLog();
		public static WPFLog Default { get { return fDefault; } }

		private const int MAXFORSCROLL = 300;

		private ObservableCollection<LogItem> fItems = new ObservableCollection<LogItem>();
		public ObservableCollection<LogItem> Items { get { return fItems; } }

		private Dispatcher fDispatcher = null;
		/// <summary>
		/// Falls back to the running application's dispatcher when none is set.
		/// </summary>
		public Dispatcher Dispatcher { get { return (fDispatcher == null && Application.Current != null) ? Application.Current.Dispatcher : fDispatcher; } set { fDispatcher = value; } }

		private DispatcherPriority fPriorityToUse = DispatcherPriority.Background;
		public DispatcherPriority PriorityToUse { get { return fPriorityToUse; } set { fPriorityToUse = value; } }

		private int fMaxSize = MAXFORSCROLL;
		public int MaxSize { get { return fMaxSize; } set { fMaxSize = value; } }

		public void WriteToLogAsync(LogItem aItem) {
			// Nothing is queued without a running application, or when a preview handler declines
			// the item.
			if (Default.OnPreviewWriteToLog(aItem) && Application.Current != null)
				Default.Dispatcher.BeginInvoke(PriorityToUse, (Action<LogItem>)WriteToLog, aItem);
		}

		protected virtual Boolean OnPreviewWriteToLog(LogItem item) {
			LogItemEventHandler lHandler = this.PreviewWriteToLog;
			if (lHandler != null) {
				LogItemEventArgs lE = new LogItemEventArgs();
				lE.Item = item;
				return lHandler(this, lE);
			} else {
				return true;
			}
		}

		private static void WriteToLog(LogItem aItem) {
			IList<LogItem> lItems = Default.Items;
			lItems.Add(aItem);

			// Drops the oldest entries from the front; with MaxSize 300, adding the 301st item
			// removes index 0, and MaxSize 0 empties the list.
			while (lItems.Count > Default.MaxSize) {
				lItems.RemoveAt(0);
			}
		}

	}

}
