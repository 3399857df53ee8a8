using System;
using System.ComponentModel;

namespace DorvaTix.Data
{
  /// <summary>
  /// A property change as it passes up an owner chain: the object that changed and its change.
  /// </summary>
  public class CascadedPropertyChangedEventArgs : EventArgs
  {
    public CascadedPropertyChangedEventArgs(object source, PropertyChangedEventArgs args)
    {
      OriginalSource = source;
      Args = args;
    }

    public object OriginalSource { get; private set; }

    public PropertyChangedEventArgs Args { get; private set; }
  }
}
