/*
 * Tag and attribute names for a custom document property mapping in a custom XML part, with the
 * formula in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping
{
    public static class CustomDocumentPropertyMappingInCustomXmlPartConstants
    {
        public const string TargetType = "CustomDocumentProperty";
        public const string MappingElementTag = "CustomDocumentProperty";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 1, the value just after built-in document properties.
        /// </summary>
        public const int DefaultSequenceNumber = 1;
    }
}
