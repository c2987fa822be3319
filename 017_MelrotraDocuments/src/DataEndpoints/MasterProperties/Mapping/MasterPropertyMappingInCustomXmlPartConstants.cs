/*
 * Tag and attribute names for a master property mapping in a custom XML part.
 */
namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public static class MasterPropertyMappingInCustomXmlPartConstants
    {
        public const string TargetType = "MasterProperty";
        public const string MappingElementTag = "MasterProperty";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        /// <summary>
        /// This is the only endpoint type here with a TargetField attribute in addition to
        /// TargetName.
        /// </summary>
        public const string TargetFieldAttributeName = "TargetField";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 4, the value between document variables and SharePoint metadata.
        /// </summary>
        public const int DefaultSequenceNumber = 4;
    }
}
