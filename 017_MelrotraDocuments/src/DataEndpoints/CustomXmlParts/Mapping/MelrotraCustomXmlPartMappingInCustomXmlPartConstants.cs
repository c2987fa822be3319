/*
 * Names for mapping values into the Melrotra custom XML part, where a target is found through
 * Namespace and XPath attributes instead of a target name attribute.
 */
namespace Melrotra.Documents.DataEndpoints.CustomXmlParts.Mapping
{
    public static class MelrotraCustomXmlPartMappingInCustomXmlPartConstants
    {
        /// <summary>
        /// The target type string here differs from the mapping element tag, while every other
        /// endpoint type uses the same string for both.
        /// </summary>
        public const string TargetType = "melrotraCustomXmlPartProperty";
        public const string MappingElementTag = "CustomXmlPart";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string NamespaceAttributeName = "Namespace";
        public const string XPathAttributeName = "XPath";
        public const string Namespace = "http://schemas.melrotra.com/CustomXMLPart";
        public const string MelrotraElementTag = "melrotra";
        public const string XPathNamespaceShortcut = "ns";
        /// <summary>
        /// Binds the prefix ns, matching XPathNamespaceShortcut, to the Namespace URI, so XPaths
        /// built with XPathPrefix resolve.
        /// </summary>
        public const string XPathPrefixMapping = "xmlns:ns='http://schemas.melrotra.com/CustomXMLPart'";
        /// <summary>
        /// Evaluates to "/ns:melrotra/ns:". Appending Title gives "/ns:melrotra/ns:Title".
        /// </summary>
        public const string XPathPrefix = "/ns:" + MelrotraElementTag + "/ns:";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        public const int DefaultSequenceNumber = 2;
    }
}
