/*
 * Loads a verb class file through XmlSerializer into VNCLASS, checks that its ID, members, roles,
 * frames and subclasses are read, and checks that IsSelected and NeedsImport raise
 * PropertyChanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using VerbNetProvider;
using Xunit;

namespace DorvaTix.Tests
{
    public class VerbNetTests
    {
        [Fact]
        public void ClassFileLoadsWithItsParts()
        {
            // The XML goes to a temporary file, is read back as a stream, and is deleted in the
            // finally block even if loading fails.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<VNCLASS ID=\"give-13.1\"><MEMBERS><MEMBER name=\"give\"/><MEMBER name=\"lend\"/></MEMBERS>"
                + "<THEMROLES><THEMROLE type=\"Agent\"/></THEMROLES><FRAMES><FRAME/><FRAME/><FRAME/></FRAMES>"
                + "<SUBCLASSES><VNSUBCLASS ID=\"give-13.1-1\"/></SUBCLASSES></VNCLASS>");
            VNCLASS loaded;
            try
            {
                using (var stream = File.OpenRead(path))
                    loaded = (VNCLASS)new XmlSerializer(typeof(VNCLASS)).Deserialize(stream);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal("give-13.1", loaded.ID);
            // Two members, one role, three frames and one subclass, matching the XML.
            Assert.Equal(new[] { 2, 1, 3, 1 }, new[] { loaded.MEMBERS.Length, loaded.THEMROLES.Length, loaded.FRAMES.Length, loaded.SUBCLASSES.Length });

            var changed = new List<string>();
            loaded.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            loaded.IsSelected = true;
            loaded.NeedsImport = true;
            // Each setter raises PropertyChanged once with its own name, in the order set.
            Assert.Equal(new[] { "IsSelected", "NeedsImport" }, changed);
        }
    }
}
