namespace Melrotra.Dcml.SmartContents
{
    /// <summary>
    ///     OSC-compliant advanced mail merge fields XML element/attribute constants.
    /// </summary>
    public static class OscSmartContentXmlConstants
    {
        /// <summary>
        /// Attribute carrying the language as a locale identifier in OSC smart content XML.
        /// </summary>
        public const string LanguageAttributeName = "LCID";
    }
}
