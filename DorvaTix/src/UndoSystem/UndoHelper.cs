using System;
using System.Collections.Generic;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Static events raised around undo and redo steps. A handler on a static event keeps its
    /// target alive until it unsubscribes.
    /// </summary>
    public class UndoHelper : DependencyObject
    {
        #region UndoPerformed Event
        /// <summary>
        /// Event occurring after an undo operation has been performed.
        /// </summary>
        /// <remarks>
        /// This event should only be used in exceptional cases, because it is not strongly typed. Nevertheless it makes sense, when this operation has to be performed
        /// in an area, where no dependency properties should be introduced and every element could have the need to use this event.
        /// </remarks>
        public static event UndoStoreHandler UndoPerformed;

        internal static void OnUndoPerformed(object source, UndoItem value, IList<UndoItem> aList)
        {
            if (UndoHelper.UndoPerformed != null)
            {
                // Each raise creates fresh args that carry the item and the list it belongs to.
                UndoHelper.UndoPerformed(source, new UndoStoreEventArgs(value, aList));
            }
        }
        #endregion

        #region RedoPerformed Event
        /// <summary>
        /// Event occurring after a redo operation has been performed.
        /// </summary>
        /// <remarks>
        /// This event should only be used in exceptional cases, because it is not strongly typed. Nevertheless it makes sense, when this operation has to be performed
        /// in an area, where no dependency properties should be introduced and every element could have the need to use this event.
        /// </remarks>
        public static event UndoStoreHandler RedoPerformed;

        internal static void OnRedoPerformed(object source, UndoItem aValue, IList<UndoItem> list)
        {
            if (UndoHelper.RedoPerformed != null)
            {
                UndoHelper.RedoPerformed(source, new UndoStoreEventArgs(aValue, list));
            }
        }
        #endregion

        #region PreviewUndoPerformed Event
        /// <summary>
        /// Event occurring before an undo operation is performed.
        /// </summary>
        /// <remarks>
        /// This event occurs before the undo operation is performed and could be canceled.
        /// This cancelable event should only be used in exceptional cases, because it is not strongly typed. Nevertheless it makes sense, when this operation has to be performed.
        /// in an area, where no dependency properties should be introduced and every element could have the need to use this event.
        /// </remarks>
        public static event UndoStoreHandler PreviewUndoPerformed;

        internal static Boolean OnPreviewUndoPerformed(Object source, UndoItem value, IList<UndoItem> list)
        {
            // With no subscribers nothing can cancel, so false is returned, meaning the step
            // proceeds.
            if (UndoHelper.PreviewUndoPerformed != null)
            {
                // All handlers share one args instance, so the IsCanceled value read after the
                // last handler decides whether the undo is canceled.
                UndoStoreEventArgs args = new UndoStoreEventArgs(value, list);
                UndoHelper.PreviewUndoPerformed(source, args);
                return args.IsCanceled;
            }
            return false;
        }
        #endregion

        #region PreviewRedoPerformed Event
        /// <summary>
        /// Event occurring before a redo operation is performed.
        /// </summary>
        /// <remarks>
        /// This event occurs before the redo operation is performed and could be canceled.
        /// This cancelable event should only be used in exceptional cases, because it is not strongly typed. Nevertheless it makes sense, when this operation has to be performed.
        /// in an area, where no dependency properties should be introduced and every element could have the need to use this event.
        /// </remarks>
        public static event UndoStoreHandler PreviewRedoPerformed;

        /// <summary>
        /// Redo follows the same rule as undo: no subscribers returns false, otherwise the shared
        /// args decide.
        /// </summary>
        internal static Boolean OnPreviewRedoPerformed(Object source, UndoItem value, IList<UndoItem> list)
        {
            if (UndoHelper.PreviewRedoPerformed != null)
            {
                UndoStoreEventArgs args = new UndoStoreEventArgs(value, list);
                UndoHelper.PreviewRedoPerformed(source, args);
                return args.IsCanceled;
            }
            return false;
        }
        #endregion
    }
}
