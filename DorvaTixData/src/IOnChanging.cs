using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.Data
{
  /// <summary>
  /// Takes the changing reports that EventEngine hands to each object on an owner chain.
  /// </summary>
  public interface IOnChanging
  {
    void OnPropertyChanging(PropertyChangingEventArgs e);

    void OnCollectionChanging(CollectionChangingEventArgs e);

    void OnStreamChanging(StreamChangingEventArgs e);
  }
}
