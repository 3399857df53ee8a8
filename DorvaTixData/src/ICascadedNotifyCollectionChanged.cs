namespace DorvaTix.Data
{
  /// <summary>
  /// Raises the collection changes of an object and of what it owns.
  /// </summary>
  public interface ICascadedNotifyCollectionChanged
  {
    event NotifyCascadedCollectionChangedEventHandler CascadedCollectionChanged;
  }

  public delegate void NotifyCascadedCollectionChangedEventHandler(object sender, CascadedCollectionChangedEventArgs e);
}
