using System;

namespace DorvaTix.UndoSystem.Interfaces
{
    /// <summary>
    /// Interface describing an object which can notify changing of the public properties
    /// </summary>
    public interface INotifyPropertyChanging
    {
        /// <summary>
        /// Raises when a public properties change. There is o/c a dependency property equivalent which do exactly the same.
        /// </summary>
        event PropertyChangingEventHandler PropertyChanging;
    }

    /// <summary>
    /// The PropertyChanging EventHandler
    /// </summary>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
