/*
 * Gives objects a single owner that can be set once and cleared, but never swapped directly. Both
 * classes add this on top of ObservableObject; the generic one types the owner and adds
 * FindFirstOwner.
 */
using System;
using System.Xml.Serialization;
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.Data
{
  public class OwnedObject: ObservableObject, IOwnedObject
  {
    private object fOwner;

    [XmlIgnore]
    public virtual object Owner 
    { 
      get
      {
        return fOwner;
      }
      // Example: setting A when there is no owner succeeds, A again is a no-op, B then throws, and
      // null followed by B succeeds.
      set
      {
        if (value == null || fOwner == null)
        {
          fOwner = value;
        }
        else if (fOwner != value)
        {
          throw new ArgumentException("Owner can only be assigned if there was no previous owner or when being reset.");
        }
      }
    }
  }

  public class OwnedObject<T>:ObservableObject, IOwnedObject<T>, IOwnedObject
  {
    private T fOwner;

    [XmlIgnore]
    public virtual T Owner 
    {
      get
      {
        return fOwner;
      }
      set
      {
        // Unlike the non-generic setter there is no equality check, so assigning the current owner
        // again also throws.
        if (value == null || fOwner == null)
        {
          fOwner = value;
        }
        else
        {
          throw new ArgumentException("Owner can only be assigned if there was no previous owner or when being reset.");
        }
      }
    }

    [XmlIgnore]
    object IOwnedObject.Owner
    {
      get
      {
        return Owner;
      }
      set
      {
        Owner = (T)value;
      }
    }

    /// <summary>
    /// Same walk as the collection's FindFirstOwner, starting at Owner and following IOwnedObject
    /// links.
    /// </summary>
    public Y FindFirstOwner<Y>() where Y : class
    {
      var currentOwner = Owner as IOwnedObject;
      while (currentOwner != null)
      {
        if (currentOwner is Y)
          return currentOwner as Y;
        else
          currentOwner = currentOwner.Owner as IOwnedObject;
      }
      return null;
    }
  }
}
