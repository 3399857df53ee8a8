namespace DorvaTix.Data
{
  /// <summary>
  /// Raises the property changes of an object and of what it owns.
  /// </summary>
  public interface INotifyCascadedPropertyChanged
  {
    event CascadedPropertyChangedEventHandler CascadedPropertyChanged;
  }

  public delegate void CascadedPropertyChangedEventHandler(object sender, CascadedPropertyChangedEventArgs e);
}
