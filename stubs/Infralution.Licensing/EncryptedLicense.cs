// Stand-in for Infralution Licensing's EncryptedLicense, outside code that no package registry
// serves: the licence that UndoStore keeps once it is given one. The stand-in provider never
// gives one.
namespace Infralution.Licensing
{
    public class EncryptedLicense
    {
    }
}
