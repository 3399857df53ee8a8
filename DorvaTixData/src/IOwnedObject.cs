namespace DorvaTix.Data
{
  /// <summary>
  /// An object that knows its owner. Changing reports walk up from an object through its owners.
  /// </summary>
  public interface IOwnedObject
  {
    object Owner { get; set; }
  }

  /// <summary>
  /// An object whose owner is of type T.
  /// </summary>
  public interface IOwnedObject<T>
  {
    T Owner { get; set; }
  }
}
