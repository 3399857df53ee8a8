namespace DorvaTix.Data
{
  /// <summary>
  /// Takes the after-the-fact reports that EventEngine hands to each object on an owner chain.
  /// </summary>
  public interface IOnCascadedChanged
  {
    void OnCascadedPropertyChanged(CascadedPropertyChangedEventArgs args);

    void OnCascadedCollectionChanged(CascadedCollectionChangedEventArgs args);
  }
}
