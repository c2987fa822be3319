/*
 * Tag and attribute names for a content control title mapping in a custom XML part, with the
 * formula in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public static class ContentControlTitleMappingInCustomXmlPartConstants
    {
        public const string TargetType = "ContentControlTitle";
        public const string MappingElementTag = "ContentControlTitle";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 9, the highest value used by any endpoint type shown.
        /// </summary>
        public const int DefaultSequenceNumber = 9;
    }
}
