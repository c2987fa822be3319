/*
 * Holds the fixed section, element, attribute and value names for the XML processing report, so
 * code that writes it and code that reads it use one spelling. Each value is a const string that
 * is compiled into its callers, so a change takes effect only once those callers are rebuilt.
 */
namespace Melrotra.Dcml.Reporting
{
    /// <summary>
    /// Constants for the report xml file.
    /// </summary>
    public static class XmlProcessingReportConstants
    {
        // Sections
        public const string InstructionSummarySection = "InstructionSummary";
        public const string StatementDetailsSection = "StatementDetails";
        public const string StatementSummarySection = "StatementSummary";

        // Element Names
        public const string ProcessingReportTag = "ProcessingReport";
        public const string SummaryTag = "Summary";
        public const string DetailsTag = "Details";
        public const string DocumentsTag = "Documents";
        public const string DocumentTag = "Document";

        // Attribute Names
        public const string CustomIdAttributeName = "CustomId";

        // Event names
        public const string LoadSolutionTag = "LoadSolution";
        /// <summary>
        /// The dot is legal in an XML element name, so this value works as a tag unchanged.
        /// </summary>
        public const string LoadSolutionMasterPropertiesTag = "LoadSolution.MasterProperties";
        public const string LoadSourceTag = "LoadSource";

        // Property names
        public const string SourceNameTag = "Name";
        public const string LanguageTag = "Language";
        public const string IdTag = "Id";
        /// <summary>
        /// Has the same value as SourceNameTag, so an element written under either name reads back
        /// the same.
        /// </summary>
        public const string NameTag = "Name";
        public const string XPathTag = "XPath";
        public const string NamespaceTag = "Namespace";
        public const string StateTag = "State";
        /// <summary>
        /// Ok, Warning and Error must match exactly wherever they are compared, because XML names
        /// are case sensitive.
        /// </summary>
        public const string OkTag = "Ok";
        public const string WarningTag = "Warning";
        public const string ErrorTag = "Error";

        //Documents
        public const string BuiltInDocumentPropertiesTag = "BuiltInDocumentProperties";
        /// <summary>
        /// Paired names below differ only by a trailing s, so mixing them up gives a different
        /// element name with no compile error.
        /// </summary>
        public const string BuiltInDocumentPropertyTag = "BuiltInDocumentProperty";

        public const string CustomDocumentPropertiesTag = "CustomDocumentProperties";
        public const string CustomDocumentPropertyTag = "CustomDocumentProperty";

        public const string DocumentVariablesTag = "DocumentVariables";
        public const string DocumentVariableTag = "DocumentVariable";

        public const string CustomXmlPartsTag = "CustomXmlParts";
        public const string CustomXmlPartTag = "CustomXmlPart";

        /// <summary>
        /// Here the singular comes before the plural, unlike the pairs above; the values are
        /// unaffected.
        /// </summary>
        public const string BookmarkTag = "Bookmark";
        public const string BookmarksTag = "Bookmarks";

        public const string ContentTag = "Content";
        public const string ContentsTag = "Contents";

        public const string OutputTag = "Output";
        public const string OutputsTag = "Outputs";

        /// <summary>
        /// ViewTag has no plural partner in this class.
        /// </summary>
        public const string ViewTag = "View";

        public const string TargetTag = "Target";
        public const string TargetsTag = "Targets";
        /// <summary>
        /// CustomIdAttributeName is the only constant here named as an attribute; FileNameTag
        /// follows the tag naming.
        /// </summary>
        public const string FileNameTag = "FileName";

        public const string DeliveryTag = "Delivery";
        public const string MethodTag = "Method";
    }
}
