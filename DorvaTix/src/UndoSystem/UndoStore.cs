using System.Windows;
using DorvaTix.UndoSystem.Interfaces;
using Infralution.Licensing;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Handler for OnStoreFilled
    /// </summary>
    public delegate void UndoStoreHandler(object sender, UndoStoreEventArgs e);

    #region version 1.0.9
    /// <summary>
    /// Indicates the current state of the store
    /// </summary>
    public enum UndoState
    {
        /// <summary>
        /// The undo store does NOT monitor changes. 
        /// All calls are ignored
        /// </summary>
        none = 0,
        /// <summary>
        /// Indicates the undo store is running the undo actions in the undo item list. 
        /// </summary>
        Undoing = 1,
        /// <summary>
        /// Indicates the undo store is running the redo actions in the redo item list. 
        /// </summary>
        Redoing = 2,
        /// <summary>
        /// Indicates the undo store is blocking changes for an undo item.
        /// </summary>
        Blocked = 3, 
    }
    #endregion
}
