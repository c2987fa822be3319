/*
 * Builds Word templates in memory for the updater tests and reads Word documents back out of zip
 * packages. Word assembles a template from raw w:body XML and a style part holding the one named
 * paragraph style. For a master it also adds a settings part with a document variable and three
 * empty custom properties. ReadEntry extracts one named zip entry into memory and hands it, opened
 * read-only, to a caller's function.
 */
namespace Melrotra.SmartTemplateUpdater.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.CustomProperties;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.VariantTypes;
    using DocumentFormat.OpenXml.Wordprocessing;
    using Ionic.Zip;

    /// <summary>
    /// Makes the Word templates and the template packages (.owt, .ows) that the tests load.
    /// </summary>
    internal static class TestTemplates
    {
        /// <summary>
        /// Page size in twentieths of a point: 16838 is 297 mm wide and 11906 is 210 mm high, which
        /// is A4 turned on its side.
        /// </summary>
        public const string LandscapeA4 = "<w:sectPr><w:pgSz w:w=\"16838\" w:h=\"11906\" w:orient=\"landscape\"/></w:sectPr>";

        /// <summary>A paragraph of the given style whose text is in the content bookmark.</summary>
        public static string ContentParagraph(string style, string text)
            => $"<w:p><w:pPr><w:pStyle w:val=\"{style}\"/></w:pPr><w:bookmarkStart w:id=\"0\" w:name=\"zOawContent\"/><w:r><w:t>{text}</w:t></w:r><w:bookmarkEnd w:id=\"0\"/></w:p>";

        /// <summary>A Word template of the given w:body content with one paragraph style; a master's Templ.dot also has the properties the updater sets.</summary>
        public static byte[] Word(string bodyXml, string style, bool isMaster)
        {
            using (var stream = new MemoryStream())
            {
                using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Template))
                {
                    var main = document.AddMainDocumentPart();
                    // The w namespace is declared on the wrapper so that the prefixed elements in
                    // bodyXml parse.
                    main.Document = new Document(new Body($"<w:body xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">{bodyXml}</w:body>"));
                    // StyleId equals the name, so a pStyle w:val such as the one ContentParagraph
                    // writes finds this style.
                    main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(new Style(new StyleName { Val = style }) { Type = StyleValues.Paragraph, StyleId = style });
                    if (isMaster)
                    {
                        main.AddNewPart<DocumentSettingsPart>().Settings = new Settings(new DocumentVariables(new DocumentVariable { Name = "OawTemplateProperties", Val = "WizardSteps:=;" }));
                        // PropertyId counts up from 2, giving oawInfo 2, oawDisplayName 3 and
                        // oawID 4, each with an empty string value.
                        document.AddCustomFilePropertiesPart().Properties = new Properties(new[] { "oawInfo", "oawDisplayName", "oawID" }.Select((name, i) =>
                            new CustomDocumentProperty(new VTLPWSTR(string.Empty)) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = i + 2, Name = name }));
                    }
                }

                // The stream is read only after the inner using, because disposing the
                // WordprocessingDocument is what writes the package into the stream.
                return stream.ToArray();
            }
        }

        public static T ReadEntry<T>(string packagePath, string entryName, Func<WordprocessingDocument, T> read)
        {
            using (var zip = ZipFile.Read(packagePath))
            using (var stream = new MemoryStream())
            {
                zip[entryName].Extract(stream);
                using (var document = WordprocessingDocument.Open(stream, false))
                {
                    // read runs while the document is open, so what it returns must not rely on
                    // the document or the stream, both of which are disposed on return.
                    return read(document);
                }
            }
        }
    }
}
