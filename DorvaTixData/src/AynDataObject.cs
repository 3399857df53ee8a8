/*
 * Holds XML content that has no matching member: unmatched elements land in UnknownElements,
 * UnknownAttribs is skipped by the serializer, and any non-null list, even an empty one, counts as
 * unknown data.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

namespace DorvaTix.Data
{
  public class AynDataObject: OwnedObject, IUnknownData
  {
    [XmlAnyElement]
    public XmlElement[] UnknownElements { get; set; }

    [XmlIgnore]
    public List<XmlAttribute> UnknownAttribs { get; set; }

    public virtual bool HasUnknownData
    {
      get
      {
        return UnknownElements != null || UnknownAttribs != null;
      }
    }
  }
}
