// Stand-in for Infralution Licensing's EncryptedLicenseProvider, outside code that no package
// registry serves. It is no licence server: it keeps the parameters it is given and always
// refuses a licence.
using System;
using System.ComponentModel;

namespace Infralution.Licensing
{
    public class EncryptedLicenseProvider : LicenseProvider
    {
        private static string fParameters;

        /// <summary>
        /// Keeps the licence parameters of the product that asks for a licence.
        /// </summary>
        public static void SetParameters(string parameters)
        {
            fParameters = parameters;
        }

        /// <summary>
        /// Always refuses: no licence is given.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }
    }
}
