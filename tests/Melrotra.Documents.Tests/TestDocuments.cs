namespace Melrotra.Documents.Tests
{
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;
    using Ionic.Zip;

    /// <summary>
    /// Makes the Word files and template packages that the tests load, and reads saved ones back.
    /// </summary>
    internal static class TestDocuments
    {
        public static byte[] Create(WordprocessingDocumentType type, params string[] paragraphs)
        {
            using (var stream = new MemoryStream())
            {
                using (var document = WordprocessingDocument.Create(stream, type))
                {
                    document.AddMainDocumentPart().Document = new Document(new Body(paragraphs.Select(text => new Paragraph(new Run(new Text(text))))));
                }

                return stream.ToArray();
            }
        }

        public static byte[] Package(params (string Name, byte[] Content)[] entries)
        {
            using (var zip = new ZipFile())
            using (var stream = new MemoryStream())
            {
                foreach (var entry in entries)
                {
                    zip.AddEntry(entry.Name, entry.Content);
                }

                zip.Save(stream);
                return stream.ToArray();
            }
        }

        public static string[] ReadParagraphs(string path)
        {
            using (var document = WordprocessingDocument.Open(path, false))
            {
                return document.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToArray();
            }
        }
    }
}
