namespace Melrotra.Documents.DataEndpoints.Views.Mapping
{
    /// <summary>
    /// Has no TargetName attribute constant, unlike the other endpoint types.
    /// </summary>
    public static class ViewMappingInCustomXmlPartConstants
    {
        public const string TargetType = "View";
        public const string MappingElementTag = "View";
        public const string SourceElementTag = "Formula";
        public const string ConditionElementTag = "Condition";
        public const string SequenceNumberAttributeName = "SequenceNumber";
        public const int DefaultSequenceNumber = 0;
    }
}
