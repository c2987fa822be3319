// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Markup;
    using Aspose.Words.Saving;
    using Aspose.Words.Tables;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>Writes the node tree back into a copy of the package, and hands PDF on to LibreOffice.</summary>
    internal sealed class DocxWriter
    {
        private readonly Stack<bool> fieldsInCode = new Stack<bool>();
        private readonly Dictionary<string, Queue<int>> openBookmarks = new Dictionary<string, Queue<int>>(StringComparer.OrdinalIgnoreCase);
        private int bookmarkCount;
        private uint drawingId;

        public static void Save(Document document, Stream stream, SaveFormat format, SaveOptions options)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            // For PDF this stub writes the document as .docx and has that file converted. Of the
            // options it reads only PdfSaveOptions.Compliance, and ignores every other setting.
            // Aspose.Words instead lays out and renders the PDF itself.
            var bytes = format == SaveFormat.Pdf
                ? PdfConverter.Convert(WriteOoxml(document, SaveFormat.Docx), (options as PdfSaveOptions)?.Compliance ?? PdfCompliance.Pdf15)
                : WriteOoxml(document, format);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The document as an Office Open XML package of the given format.</summary>
        public static byte[] WriteOoxml(Document document, SaveFormat format)
        {
            var output = new MemoryStream();
            using (var copy = document.ClonePackage(output, new OpenSettings()))
            {
                var main = copy.MainDocumentPart;
                var writer = new DocxWriter
                {
                    drawingId = main.HeaderParts.SelectMany(p => p.RootElement?.Descendants<DW.DocProperties>() ?? Enumerable.Empty<DW.DocProperties>())
                        .Concat(main.FooterParts.SelectMany(p => p.RootElement?.Descendants<DW.DocProperties>() ?? Enumerable.Empty<DW.DocProperties>()))
                        .Select(d => d.Id?.Value ?? 0U).DefaultIfEmpty(0U).Max(),
                };
                var body = writer.WriteBody(document);
                main.Document.Body = body;
                RemoveUnusedImages(main, main.Document);
                document.CustomXmlParts.WriteTo(main);
                var macros = format == SaveFormat.Docm || format == SaveFormat.Dotm;
                if (!macros && main.VbaProjectPart != null)
                {
                    main.DeletePart(main.VbaProjectPart);
                }

                // Every format other than Dotx, Docm and Dotm comes out here as a plain Word
                // document package. Aspose.Words instead writes each SaveFormat in its own file
                // format.
                var type = format == SaveFormat.Dotx ? WordprocessingDocumentType.Template
                    : format == SaveFormat.Docm ? WordprocessingDocumentType.MacroEnabledDocument
                    : format == SaveFormat.Dotm ? WordprocessingDocumentType.MacroEnabledTemplate
                    : WordprocessingDocumentType.Document;

                // The type change copies part streams, so every changed DOM is written first.
                copy.Save();
                if (copy.DocumentType != type)
                {
                    copy.ChangeDocumentType(type);
                }
            }

            return output.ToArray();
        }

        private static void RemoveUnusedImages(MainDocumentPart main, OpenXmlElement body)
        {
            var used = new HashSet<string>(body.Descendants().SelectMany(e => e.GetAttributes())
                .Where(a => a.NamespaceUri == Xml.RelationshipNamespace).Select(a => a.Value));
            foreach (var part in main.ImageParts.ToList())
            {
                if (!used.Contains(main.GetIdOfPart(part)))
                {
                    main.DeletePart(part);
                }
            }
        }

        private W.Body WriteBody(Document document)
        {
            var body = new W.Body();
            var sections = document.Children().OfType<Section>().ToList();
            for (var i = 0; i < sections.Count; i++)
            {
                var section = sections[i];
                var elements = section.Body == null ? new List<OpenXmlElement>() : WriteChildren(section.Body);
                var properties = (W.SectionProperties)section.sectPr?.CloneNode(true) ?? new W.SectionProperties();
                var lastBlock = elements.LastOrDefault(e => !(e is W.BookmarkStart) && !(e is W.BookmarkEnd));
                if (i < sections.Count - 1)
                {
                    if (!(lastBlock is W.Paragraph last))
                    {
                        last = new W.Paragraph();
                        elements.Add(last);
                    }

                    XmlOrder.Insert(last.ParagraphProperties ?? last.PrependChild(new W.ParagraphProperties()), properties, XmlOrder.ParagraphProperties);
                }
                else
                {
                    if (lastBlock == null || lastBlock is W.Table)
                    {
                        elements.Add(new W.Paragraph());
                    }

                    elements.Add(properties);
                }

                body.Append(elements);
            }

            return body;
        }

        private List<OpenXmlElement> WriteChildren(CompositeNode node)
        {
            var elements = new List<OpenXmlElement>();
            for (var child = node.first; child != null; child = child.next)
            {
                Write(child, elements);
            }

            return elements;
        }

        private void Write(Node node, List<OpenXmlElement> output)
        {
            switch (node)
            {
                case Paragraph paragraph:
                    var p = new W.Paragraph();
                    if (paragraph.pPr != null)
                    {
                        p.AppendChild(paragraph.pPr.CloneNode(true));
                    }

                    p.Append(WriteChildren(paragraph));
                    output.Add(p);
                    break;
                case Run run:
                    output.Add(WriteRun(run));
                    break;
                case FieldChar fieldChar:
                    if (fieldChar is FieldStart)
                    {
                        fieldsInCode.Push(true);
                    }
                    else if (fieldsInCode.Count > 0)
                    {
                        fieldsInCode.Pop();
                        if (fieldChar is FieldSeparator)
                        {
                            fieldsInCode.Push(false);
                        }
                    }

                    output.Add(NewRun(fieldChar.rPr, fieldChar.fldChar.CloneNode(true)));
                    break;
                case BookmarkStart start:
                    var startElement = (W.BookmarkStart)start.element?.CloneNode(true) ?? new W.BookmarkStart();
                    startElement.Name = start.Name;
                    startElement.Id = OpenBookmark(start.Name).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    output.Add(startElement);
                    break;
                case BookmarkEnd end:
                    output.Add(new W.BookmarkEnd { Id = CloseBookmark(end.Name).ToString(System.Globalization.CultureInfo.InvariantCulture) });
                    break;
                case ShapeBase shape:
                    var content = shape.element.CloneNode(true);
                    foreach (var properties in content.Descendants<DW.DocProperties>())
                    {
                        properties.Id = ++drawingId;
                    }

                    output.Add(NewRun(shape.rPr, content));
                    break;
                case StructuredDocumentTag sdt:
                    output.Add(WriteSdt(sdt));
                    break;
                case Table table:
                    var t = new W.Table();
                    t.Append(new OpenXmlElement[] { table.tblPr?.CloneNode(true), table.tblGrid?.CloneNode(true) }.Where(e => e != null));
                    t.Append(WriteChildren(table));
                    output.Add(t);
                    break;
                case Row row:
                    var tr = new W.TableRow();
                    tr.Append(new OpenXmlElement[] { row.tblPrEx?.CloneNode(true), row.trPr?.CloneNode(true) }.Where(e => e != null));
                    tr.Append(WriteChildren(row));
                    output.Add(tr);
                    break;
                case Cell cell:
                    var tc = new W.TableCell();
                    if (cell.tcPr != null)
                    {
                        tc.AppendChild(cell.tcPr.CloneNode(true));
                    }

                    var blocks = WriteChildren(cell);
                    if (!(blocks.LastOrDefault(b => !(b is W.BookmarkStart) && !(b is W.BookmarkEnd)) is W.Paragraph))
                    {
                        blocks.Add(new W.Paragraph());
                    }

                    tc.Append(blocks);
                    output.Add(tc);
                    break;
                case OpaqueNode opaque:
                    output.Add(opaque.Element.CloneNode(true));
                    break;
            }
        }

        private OpenXmlElement WriteSdt(StructuredDocumentTag sdt)
        {
            OpenXmlCompositeElement element, content;
            switch (sdt.Placement)
            {
                case NodeLevel.Inline:
                    element = new W.SdtRun();
                    content = new W.SdtContentRun();
                    break;
                case NodeLevel.Row:
                    element = new W.SdtRow();
                    content = new W.SdtContentRow();
                    break;
                case NodeLevel.Cell:
                    element = new W.SdtCell();
                    content = new W.SdtContentCell();
                    break;
                default:
                    element = new W.SdtBlock();
                    content = new W.SdtContentBlock();
                    break;
            }

            element.Append(new OpenXmlElement[] { sdt.sdtPr?.CloneNode(true), sdt.sdtEndPr?.CloneNode(true) }.Where(e => e != null));
            content.Append(WriteChildren(sdt));
            element.AppendChild(content);
            return element;
        }

        /// <summary>A new id for a bookmark start; the next end of that name gets it.</summary>
        private int OpenBookmark(string name)
        {
            if (!openBookmarks.TryGetValue(name, out var open))
            {
                openBookmarks[name] = open = new Queue<int>();
            }

            open.Enqueue(bookmarkCount);
            return bookmarkCount++;
        }

        private int CloseBookmark(string name)
            => openBookmarks.TryGetValue(name, out var open) && open.Count > 0 ? open.Dequeue() : bookmarkCount++;

        private static W.Run NewRun(W.RunProperties properties, OpenXmlElement content)
        {
            var run = new W.Run();
            if (properties != null)
            {
                run.AppendChild(properties.CloneNode(true));
            }

            run.AppendChild(content);
            return run;
        }

        /// <summary>Text goes into w:t (w:instrText inside a field code); control characters become their elements.</summary>
        private W.Run WriteRun(Run run)
        {
            var element = new W.Run();
            if (run.rPr != null)
            {
                element.AppendChild(run.rPr.CloneNode(true));
            }

            var inCode = fieldsInCode.Count > 0 && fieldsInCode.Peek();
            var text = new StringBuilder();
            var value = run.Text;

            void Flush()
            {
                if (text.Length > 0)
                {
                    element.AppendChild(inCode
                        ? (OpenXmlElement)new W.FieldCode(text.ToString()) { Space = SpaceProcessingModeValues.Preserve }
                        : new W.Text(text.ToString()) { Space = SpaceProcessingModeValues.Preserve });
                    text.Clear();
                }
            }

            for (var i = 0; i < value.Length; i++)
            {
                OpenXmlElement special;
                switch (value[i])
                {
                    case '\t':
                        special = new W.TabChar();
                        break;
                    case '\f':
                        special = new W.Break { Type = W.BreakValues.Page };
                        break;
                    case '\u000e':
                        special = new W.Break { Type = W.BreakValues.Column };
                        break;
                    case '\u001e':
                        special = new W.NoBreakHyphen();
                        break;
                    case '\u001f':
                        special = new W.SoftHyphen();
                        break;
                    case '\r':
                    case '\n':
                    case '\v':
                        if (value[i] == '\r' && i + 1 < value.Length && value[i + 1] == '\n')
                        {
                            i++;
                        }

                        special = new W.Break();
                        break;
                    default:
                        if (value[i] >= ' ')
                        {
                            text.Append(value[i]);
                        }

                        continue;
                }

                Flush();
                element.AppendChild(special);
            }

            Flush();
            return element;
        }
    }
}
