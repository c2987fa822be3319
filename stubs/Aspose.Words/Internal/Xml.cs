// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using DocumentFormat.OpenXml;

    internal static class Xml
    {
        public const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        public const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>Whether two property elements (rPr ...) describe the same formatting; missing and empty are equal.</summary>
        public static bool SameProperties(OpenXmlElement a, OpenXmlElement b) => Normalized(a) == Normalized(b);

        private static string Normalized(OpenXmlElement element)
            => element == null || (!element.HasChildren && !element.HasAttributes) ? string.Empty : element.OuterXml;
    }
}
