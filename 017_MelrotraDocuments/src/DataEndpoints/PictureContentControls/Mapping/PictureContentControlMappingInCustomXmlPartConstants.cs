/*
 * Tag and attribute names for a picture content control mapping in a custom XML part, with the
 * formula in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.PictureContentControls.Mapping
{
    public static class PictureContentControlMappingInCustomXmlPartConstants
    {
        public const string TargetType = "PictureContentControl";
        public const string MappingElementTag = "PictureContentControl";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 8, the value between bookmarks and content control titles.
        /// </summary>
        public const int DefaultSequenceNumber = 8;
    }
}
