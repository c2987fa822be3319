/*
 * Tag and attribute names for a built-in document property mapping in a custom XML part, with the
 * formula in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping
{
    public static class BuiltInDocumentPropertyMappingInCustomXmlPartConstants
    {
        public const string TargetType = "BuiltInDocumentProperty";
        public const string MappingElementTag = "BuiltInDocumentProperty";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 0, the lowest value used by any endpoint type shown.
        /// </summary>
        public const int DefaultSequenceNumber = 0;
    }
}
