namespace Infralution.Licensing
{
    /// <summary>
    /// The encoding used for text values
    /// </summary>
    public enum TextEncoding
    {
        /// <summary>
        /// Explicit numbers keep stored encodings meaningful if members are added later.
        /// </summary>
        Hex = 0,
        Base32 = 1,
    }
}
