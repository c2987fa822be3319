/*
 * Tag and attribute names for a rich text content control mapping in a custom XML part, with the
 * formula in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping
{
    public static class RichTextContentControlMappingInCustomXmlPartConstants
    {
        public const string TargetType = "RichTextContentControl";
        public const string MappingElementTag = "RichTextContentControl";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 6, the same value media uses.
        /// </summary>
        public const int DefaultSequenceNumber = 6;
    }
}
