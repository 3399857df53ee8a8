using System;
using System.Collections.Specialized;

namespace DorvaTix.Data
{
  /// <summary>
  /// A collection change as it passes up an owner chain: the collection that changed and its
  /// change.
  /// </summary>
  public class CascadedCollectionChangedEventArgs : EventArgs
  {
    public CascadedCollectionChangedEventArgs(object source, NotifyCollectionChangedEventArgs args)
    {
      OriginalSource = source;
      Args = args;
    }

    public object OriginalSource { get; private set; }

    public NotifyCollectionChangedEventArgs Args { get; private set; }
  }
}
