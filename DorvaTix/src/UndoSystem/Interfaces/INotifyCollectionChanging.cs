namespace DorvaTix.UndoSystem.Interfaces
{
    /// <summary>
    /// Describes a collection which can notify changed of the containing collection
    /// </summary>
    public interface INotifyCollectionChanging
    {
        /// <summary>
        /// Raises when the listed objects of the collection changes. This could also be an indirect change
        /// by an action on an object which is listed, for example the source of an ObservableCollection raises
        /// change events, because of some other action are the listed items of another collection also changed. What is 
        /// an indirect change. Event args contains information about the change.
        /// </summary>
        event NotifyCollectionChangingEventHandler CollectionChanging;
    }

    /// <summary>
    /// CollectionChanging eventhandler
    /// </summary>
    public delegate void NotifyCollectionChangingEventHandler(object sender, CollectionChangingEventArgs e);
}
