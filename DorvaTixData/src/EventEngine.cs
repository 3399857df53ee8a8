/*
 * Walks a change notification up an ownership chain. Each method hands the args to the sender,
 * then moves to that sender's Owner and repeats, so one args instance, describing the object where
 * the change began, reaches every level. Changing notifications climb through IOnChanging and
 * cascaded changed notifications through IOnCascadedChanged.
 */
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.Data
{
  public class EventEngine
  {
    public static void OnPropertyChanging(IOnChanging sender, DorvaTix.UndoSystem.Interfaces.PropertyChangingEventArgs e)
    {
      while (sender != null)
      {
        sender.OnPropertyChanging(e);
        // The climb stops at the first object that is not owned or whose Owner lacks the
        // interface, even if objects further up implement it. A null sender delivers nothing, and
        // the loop ends only on null, so Owner links must not form a cycle.
        var owned = sender as IOwnedObject;
        if (owned != null)
          sender = owned.Owner as IOnChanging;
        else
          sender = null;
      }
    }

    public static void OnCollectionChanging(IOnChanging sender, DorvaTix.UndoSystem.Interfaces.CollectionChangingEventArgs e)
    {
      while (sender != null)
      {
        sender.OnCollectionChanging(e);
        var owned = sender as IOwnedObject;
        if (owned != null)
          sender = owned.Owner as IOnChanging;
        else
          sender = null;
      }
    }

    public static void OnStreamChanging(IOnChanging sender, StreamChangingEventArgs e)
    {
      while (sender != null)
      {
        sender.OnStreamChanging(e);
        var owned = sender as IOwnedObject;
        if (owned != null)
          sender = owned.Owner as IOnChanging;
        else
          sender = null;
      }
    }


    public static void OnPropertyChanged(IOnCascadedChanged sender, CascadedPropertyChangedEventArgs e)
    {
      while (sender != null)
      {
        sender.OnCascadedPropertyChanged(e);
        var owned = sender as IOwnedObject;
        if (owned != null)
          sender = owned.Owner as IOnCascadedChanged;
        else
          sender = null;
      }
    }

    public static void OnCollectionChanged(IOnCascadedChanged sender, CascadedCollectionChangedEventArgs e)
    {
      while (sender != null)
      {
        sender.OnCascadedCollectionChanged(e);
        var owned = sender as IOwnedObject;
        if (owned != null)
          sender = owned.Owner as IOnCascadedChanged;
        else
          sender = null;
      }
    }
  }
}
