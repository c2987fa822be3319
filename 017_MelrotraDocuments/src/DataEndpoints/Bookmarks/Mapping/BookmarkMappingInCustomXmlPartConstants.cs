/*
 * Tag and attribute names that describe a bookmark mapping in a custom XML part, with the formula
 * in a Formula element.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks.Mapping
{
    public static class BookmarkMappingInCustomXmlPartConstants
    {
        public const string TargetType = "Bookmark";
        public const string MappingElementTag = "Bookmark";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 7, between 6 for media and rich text controls and 8 for picture
        /// controls.
        /// </summary>
        public const int DefaultSequenceNumber = 7;
    }
}
