/*
 * Builds Word documents in memory with the Open XML SDK and reads saved ones back. The string
 * helpers produce WordprocessingML fragments (paragraphs, runs, bookmarks, content controls,
 * pictures), and Create wraps them in a body. Optional setup callbacks add further parts: images,
 * custom XML, custom properties, document variables and styles. The readers open the bytes
 * read-only and pull out paragraphs, pictures or custom XML parts found by schema. Stored reverses
 * AddStored's zlib and base64 packing.
 */
namespace Melrotra.Documents.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Xml.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.CustomProperties;
    using DocumentFormat.OpenXml.CustomXmlDataProperties;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.VariantTypes;
    using DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Makes the Word files and template packages that the tests load, and reads saved ones back.
    /// </summary>
    internal static class TestDocuments
    {
        /// <summary>
        /// The body markup binds this namespace to the w prefix, so every fragment here writes w:
        /// elements.
        /// </summary>
        private const string WordNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// Each string becomes a paragraph of one run, for example ("a", "b") gives two paragraphs.
        /// </summary>
        public static byte[] Create(WordprocessingDocumentType type, params string[] paragraphs)
            => Create(string.Concat(paragraphs.Select(text => P(text))), null, type);

        /// <summary>Makes a document of the given w:body content; <paramref name="setup"/> adds parts to it.</summary>
        public static byte[] Create(string bodyXml, Action<WordprocessingDocument> setup = null, WordprocessingDocumentType type = WordprocessingDocumentType.Document)
        {
            // The stream outlives the document: its bytes are taken only after the inner using has
            // disposed, and so saved, the package.
            using (var stream = new MemoryStream())
            {
                using (var document = WordprocessingDocument.Create(stream, type))
                {
                    // The body declares both the w and r prefixes, so fragments using r:embed, as
                    // Picture does, parse without their own declaration.
                    document.AddMainDocumentPart().Document = new Document(new Body($"<w:body xmlns:w=\"{WordNamespace}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">{bodyXml}</w:body>"));
                    // Setup runs before disposal, so the parts it adds are written into the
                    // returned bytes.
                    setup?.Invoke(document);
                }

                return stream.ToArray();
            }
        }

        /// <summary>A paragraph of runs; a part that starts with "<" is taken as markup.</summary>
        public static string P(params string[] parts) => "<w:p>" + string.Concat(parts.Select(part => part.StartsWith("<") ? part : R(part))) + "</w:p>";

        /// <summary>
        /// Escaping keeps markup characters as text, for example "A &amp; B" becomes "A &amp;amp;
        /// B". Preserve keeps leading and trailing spaces.
        /// </summary>
        public static string R(string text) => $"<w:r><w:t xml:space=\"preserve\">{SecurityElement.Escape(text)}</w:t></w:r>";

        /// <summary>
        /// Start and end share the id, so callers must give each bookmark in one document its own
        /// id.
        /// </summary>
        public static string Bookmark(string name, string text, int id) => $"<w:bookmarkStart w:id=\"{id}\" w:name=\"{name}\"/>{R(text)}<w:bookmarkEnd w:id=\"{id}\"/>";

        /// <summary>A content control; <paramref name="kind"/> is text, picture or richText.</summary>
        public static string Sdt(string tag, string kind, string contentXml)
            => $"<w:sdt><w:sdtPr><w:alias w:val=\"{tag}\"/><w:tag w:val=\"{tag}\"/><w:{kind}/></w:sdtPr><w:sdtContent>{contentXml}</w:sdtContent></w:sdt>";

        /// <summary>
        /// Image bytes that AddImage stores as a PNG part.
        /// </summary>
        public static readonly byte[] RedDot = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

        public static readonly byte[] RedBar = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAEElEQVR4nGP4z8AARwzIHABvqgf5gNwAKAAAAABJRU5ErkJggg==");

        /// <summary>A run with an inline picture of the image part <paramref name="relationshipId"/> (add it with <see cref="AddImage"/>).</summary>
        public static string Picture(string relationshipId, string name)
            => "<w:r><w:drawing><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\"><wp:extent cx=\"12700\" cy=\"12700\"/>"
               + $"<wp:docPr id=\"1\" name=\"{name}\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">"
               + $"<pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:nvPicPr><pic:cNvPr id=\"1\" name=\"{name}\"/><pic:cNvPicPr/></pic:nvPicPr>"
               + $"<pic:blipFill><a:blip r:embed=\"{relationshipId}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"12700\" cy=\"12700\"/></a:xfrm>"
               + "<a:prstGeom prst=\"rect\"/></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r>";

        /// <summary>
        /// The relationship id given here becomes the part's id, which is what Picture's r:embed
        /// must name.
        /// </summary>
        public static void AddImage(WordprocessingDocument document, string relationshipId)
            => document.MainDocumentPart.AddImagePart(ImagePartType.Png, relationshipId).FeedData(new MemoryStream(RedDot));

        /// <summary>The bytes and the width and height (EMU) of the pictures in the saved document.</summary>
        public static (byte[] Bytes, long Width, long Height)[] Pictures(WordprocessingDocument document)
            => document.MainDocumentPart.Document.Body.Descendants<Drawing>().Select(drawing =>
            {
                // Every drawing must hold exactly one blip, or Single throws. Its embed id selects
                // the image part.
                var part = document.MainDocumentPart.GetPartById(drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Single().Embed.Value);
                var buffer = new MemoryStream();
                // The bytes are copied into memory so they stay readable after the document is
                // closed.
                part.GetStream().CopyTo(buffer);
                // The extent is in EMU; pictures made by Picture have 12700 for both sides.
                var extent = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single();
                return (buffer.ToArray(), extent.Cx.Value, extent.Cy.Value);
            }).ToArray();

        public static void AddCustomXml(WordprocessingDocument document, string schema, string xml)
        {
            // Each call adds a new part, so two calls with the same schema give two parts, and
            // CustomXml returns only the first.
            var part = document.MainDocumentPart.AddCustomXmlPart(CustomXmlPartType.CustomXml);
            using (var stream = part.GetStream(FileMode.Create))
            {
                var bytes = Encoding.UTF8.GetBytes(xml);
                stream.Write(bytes, 0, bytes.Length);
            }

            // The schema reference on the properties part is what CustomXml matches. The item id
            // is a new uppercase GUID in braces on every call.
            part.AddNewPart<CustomXmlPropertiesPart>().DataStoreItem = new DataStoreItem(new SchemaReferences(new SchemaReference { Uri = schema })) { ItemId = "{" + Guid.NewGuid().ToString().ToUpper() + "}" };
        }

        /// <summary>Stores <paramref name="data"/> the way the documents library keeps its own parts: zlib, base64, in a melrotra element.</summary>
        public static void AddStored(WordprocessingDocument document, string schema, string data)
            => AddCustomXml(document, schema, $"<melrotra xmlns=\"{schema}\">{Convert.ToBase64String(Ionic.Zlib.ZlibStream.CompressBuffer(Encoding.UTF8.GetBytes(data)))}</melrotra>");

        /// <summary>The data of a part written by <see cref="AddStored"/> or by the documents library, or null.</summary>
        public static XElement Stored(WordprocessingDocument document, string schema)
        {
            // Returns null when no part has the schema. Otherwise the root element's text is
            // decoded from base64, zlib-uncompressed and parsed as XML.
            var part = CustomXml(document, schema);
            return part == null ? null : XElement.Load(new MemoryStream(Ionic.Zlib.ZlibStream.UncompressBuffer(Convert.FromBase64String(XElement.Parse(part).Value))));
        }

        public static void AddCustomProperty(WordprocessingDocument document, string name, string value)
        {
            // The part and its Properties element are made only on the first call and reused after
            // that.
            var part = document.CustomFilePropertiesPart ?? document.AddCustomFilePropertiesPart();
            part.Properties ??= new Properties();
            // The id is the count before appending plus 2, so the first property gets 2 and the
            // second gets 3.
            part.Properties.AppendChild(new CustomDocumentProperty(new VTLPWSTR(value)) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = part.Properties.Count() + 2, Name = name });
        }

        public static void AddVariable(WordprocessingDocument document, string name, string value)
        {
            // The settings part and its DocumentVariables element are created on the first call
            // and reused after that, so variables accumulate.
            var part = document.MainDocumentPart.DocumentSettingsPart ?? document.MainDocumentPart.AddNewPart<DocumentSettingsPart>();
            part.Settings ??= new Settings();
            var variables = part.Settings.GetFirstChild<DocumentVariables>() ?? part.Settings.AppendChild(new DocumentVariables());
            variables.AppendChild(new DocumentVariable { Name = name, Val = value });
        }

        public static void AddStyle(WordprocessingDocument document, string id)
        {
            // The styles part is created on first use; each call appends one paragraph style whose
            // id and name are both the given id.
            var part = document.MainDocumentPart.StyleDefinitionsPart ?? document.MainDocumentPart.AddNewPart<StyleDefinitionsPart>();
            part.Styles ??= new Styles();
            part.Styles.AppendChild(new Style(new StyleName { Val = id }) { Type = StyleValues.Paragraph, StyleId = id });
        }

        public static string[] ReadParagraphs(string path) => Read(File.ReadAllBytes(path), ReadParagraphs);

        /// <summary>
        /// Descendants also finds paragraphs nested in tables or content controls. InnerText joins
        /// the text of all runs, so a paragraph of runs "a" and "b" reads "ab".
        /// </summary>
        public static string[] ReadParagraphs(WordprocessingDocument document)
            => document.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToArray();

        public static T Read<T>(byte[] docx, Func<WordprocessingDocument, T> read)
        {
            // Opened read-only, and read runs while it is open, so the result must not depend on
            // the document after disposal.
            using (var document = WordprocessingDocument.Open(new MemoryStream(docx), false))
            {
                return read(document);
            }
        }

        /// <summary>The text of the first custom XML part with the schema, or null.</summary>
        public static string CustomXml(WordprocessingDocument document, string schema)
        {
            // Parts without a properties part, data store item or schema references are skipped,
            // because the null-conditional chain yields null, which is not equal to true.
            var part = document.MainDocumentPart.CustomXmlParts.FirstOrDefault(p => p.CustomXmlPropertiesPart?.DataStoreItem?.SchemaReferences?.Elements<SchemaReference>().Any(s => s.Uri == schema) == true);
            if (part == null)
            {
                return null;
            }

            using (var reader = new StreamReader(part.GetStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
