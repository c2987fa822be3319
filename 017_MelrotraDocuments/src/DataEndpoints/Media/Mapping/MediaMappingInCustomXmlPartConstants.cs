/*
 * Tag and attribute names for a media mapping in a custom XML part, with the formula in a Formula
 * element.
 */
namespace Melrotra.Documents.DataEndpoints.Media.Mapping
{
    public static class MediaMappingInCustomXmlPartConstants
    {
        public const string TargetType = "Media";
        public const string MappingElementTag = "Media";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 6, the same value rich text content controls use.
        /// </summary>
        public const int DefaultSequenceNumber = 6;
    }
}
