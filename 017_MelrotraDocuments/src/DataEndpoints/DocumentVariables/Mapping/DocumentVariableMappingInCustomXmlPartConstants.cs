/*
 * Tag and attribute names for a document variable mapping in a custom XML part, with the formula
 * in a Formula element and the condition in a Condition element.
 */
namespace Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping
{
    public static class DocumentVariableMappingInCustomXmlPartConstants
    {
        public const string TargetType = "DocumentVariable";
        public const string MappingElementTag = "DocumentVariable";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        /// <summary>
        /// Default sequence number 3, the value just after custom XML parts.
        /// </summary>
        public const int DefaultSequenceNumber = 3;
    }
}
