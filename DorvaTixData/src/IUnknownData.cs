using System.Collections.Generic;
using System.Xml;

namespace DorvaTix.Data
{
  /// <summary>
  /// Keeps the XML that the serializer does not map, so that it is saved again.
  /// </summary>
  public interface IUnknownData
  {
    XmlElement[] UnknownElements { get; set; }

    List<XmlAttribute> UnknownAttribs { get; set; }

    bool HasUnknownData { get; }
  }
}
