/*
 * Tag and attribute names for a SharePoint metadata mapping in a custom XML part, with the formula
 * in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping
{
    public static class SharePointMetadataMappingInCustomXmlPartConstants
    {
        public const string TargetType = "SharePointMetadata";
        public const string MappingElementTag = "SharePointMetadata";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 5, the value between master properties and media.
        /// </summary>
        public const int DefaultSequenceNumber = 5;
    }
}
