// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Markup;
    using Aspose.Words.Tables;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Turns the w:body of the main document part into the node tree: sections (split at the
    /// w:sectPr of paragraphs), paragraphs, tables, content controls, runs, field characters,
    /// bookmarks and shapes. Hyperlinks and simple fields become complex fields; smart tags and
    /// custom XML markup are unwrapped; other elements are kept as they are.
    /// </summary>
    internal sealed class DocxReader
    {
        private readonly Document document;
        private readonly Dictionary<string, string> bookmarkNames = new Dictionary<string, string>();

        private DocxReader(Document document)
        {
            this.document = document;
        }

        public static void Read(Document document)
        {
            var body = document.MainPart.Document.Body;
            var reader = new DocxReader(document);
            foreach (var start in body.Descendants<W.BookmarkStart>())
            {
                if (start.Id?.Value != null && !reader.bookmarkNames.ContainsKey(start.Id.Value))
                {
                    reader.bookmarkNames[start.Id.Value] = start.Name?.Value ?? string.Empty;
                }
            }

            var section = NewSection(document);
            foreach (var element in body.ChildElements.ToList())
            {
                if (element is W.SectionProperties finalProperties)
                {
                    section.sectPr = (W.SectionProperties)finalProperties.CloneNode(true);
                    continue;
                }

                var breakProperties = (element as W.Paragraph)?.ParagraphProperties?.SectionProperties;
                breakProperties?.Remove();
                foreach (var node in reader.ReadBlock(element))
                {
                    section.Body.AppendInternal(node);
                }

                if (breakProperties != null)
                {
                    section.sectPr = breakProperties;
                    document.AppendInternal(section);
                    section = NewSection(document);
                }
            }

            section.sectPr ??= new W.SectionProperties();
            document.AppendInternal(section);
            body.RemoveAllChildren();
        }

        private static Section NewSection(Document document)
        {
            var section = new Section(document);
            section.AppendInternal(new Body(document));
            return section;
        }

        private static OpenXmlElement Content(OpenXmlElement sdt) => sdt.ChildElements.FirstOrDefault(c => c.LocalName == "sdtContent");

        private IEnumerable<Node> ReadBlock(OpenXmlElement element)
        {
            switch (element)
            {
                case W.Paragraph paragraph:
                    yield return ReadParagraph(paragraph);
                    break;
                case W.Table table:
                    yield return ReadTable(table);
                    break;
                case W.SdtElement sdt:
                    yield return ReadSdt(sdt, NodeLevel.Block, ReadBlock);
                    break;
                case W.CustomXmlBlock custom:
                    foreach (var node in custom.ChildElements.Where(c => !(c is W.CustomXmlProperties)).SelectMany(ReadBlock))
                    {
                        yield return node;
                    }

                    break;
                default:
                    foreach (var node in ReadOther(element, NodeLevel.Block))
                    {
                        yield return node;
                    }

                    break;
            }
        }

        private Paragraph ReadParagraph(W.Paragraph element)
        {
            var paragraph = new Paragraph(document) { pPr = (W.ParagraphProperties)element.ParagraphProperties?.CloneNode(true) };
            foreach (var node in element.ChildElements.Where(c => !(c is W.ParagraphProperties)).SelectMany(ReadInline))
            {
                paragraph.AppendInternal(node);
            }

            return paragraph;
        }

        private Table ReadTable(W.Table element)
        {
            var table = new Table(document)
            {
                tblPr = (W.TableProperties)element.GetFirstChild<W.TableProperties>()?.CloneNode(true),
                tblGrid = (W.TableGrid)element.GetFirstChild<W.TableGrid>()?.CloneNode(true),
            };
            foreach (var node in element.ChildElements.Where(c => !(c is W.TableProperties) && !(c is W.TableGrid)).SelectMany(ReadRowLevel))
            {
                table.AppendInternal(node);
            }

            return table;
        }

        private IEnumerable<Node> ReadRowLevel(OpenXmlElement element)
        {
            switch (element)
            {
                case W.TableRow rowElement:
                    var row = new Row(document)
                    {
                        trPr = (W.TableRowProperties)rowElement.TableRowProperties?.CloneNode(true),
                        tblPrEx = (W.TablePropertyExceptions)rowElement.TablePropertyExceptions?.CloneNode(true),
                    };
                    foreach (var node in rowElement.ChildElements.Where(c => !(c is W.TableRowProperties) && !(c is W.TablePropertyExceptions)).SelectMany(ReadCellLevel))
                    {
                        row.AppendInternal(node);
                    }

                    yield return row;
                    break;
                case W.SdtElement sdt:
                    yield return ReadSdt(sdt, NodeLevel.Row, ReadRowLevel);
                    break;
                case W.CustomXmlRow custom:
                    foreach (var node in custom.ChildElements.Where(c => !(c is W.CustomXmlProperties)).SelectMany(ReadRowLevel))
                    {
                        yield return node;
                    }

                    break;
                default:
                    foreach (var node in ReadOther(element, NodeLevel.Row))
                    {
                        yield return node;
                    }

                    break;
                    break;
            }
        }

        private IEnumerable<Node> ReadCellLevel(OpenXmlElement element)
        {
            switch (element)
            {
                case W.TableCell cellElement:
                    var cell = new Cell(document) { tcPr = (W.TableCellProperties)cellElement.TableCellProperties?.CloneNode(true) };
                    foreach (var node in cellElement.ChildElements.Where(c => !(c is W.TableCellProperties)).SelectMany(ReadBlock))
                    {
                        cell.AppendInternal(node);
                    }

                    yield return cell;
                    break;
                case W.SdtElement sdt:
                    yield return ReadSdt(sdt, NodeLevel.Cell, ReadCellLevel);
                    break;
                case W.CustomXmlCell custom:
                    foreach (var node in custom.ChildElements.Where(c => !(c is W.CustomXmlProperties)).SelectMany(ReadCellLevel))
                    {
                        yield return node;
                    }

                    break;
                default:
                    foreach (var node in ReadOther(element, NodeLevel.Cell))
                    {
                        yield return node;
                    }

                    break;
                    break;
            }
        }

        private StructuredDocumentTag ReadSdt(W.SdtElement element, NodeLevel level, System.Func<OpenXmlElement, IEnumerable<Node>> readChild)
        {
            var sdt = new StructuredDocumentTag(document, level)
            {
                sdtPr = (W.SdtProperties)element.SdtProperties?.CloneNode(true),
                sdtEndPr = (W.SdtEndCharProperties)element.SdtEndCharProperties?.CloneNode(true),
            };
            var content = Content(element);
            if (content != null)
            {
                foreach (var node in content.ChildElements.SelectMany(readChild))
                {
                    sdt.AppendInternal(node);
                }
            }

            return sdt;
        }

        /// <summary>Bookmark markers (an end without a start is dropped), proofing marks (dropped) and kept elements.</summary>
        private IEnumerable<Node> ReadOther(OpenXmlElement element, NodeLevel level)
        {
            switch (element)
            {
                case W.BookmarkStart start:
                    yield return new BookmarkStart(document, start.Name?.Value, start.CloneNode(true));
                    break;
                case W.BookmarkEnd end:
                    if (end.Id?.Value != null && bookmarkNames.TryGetValue(end.Id.Value, out var name))
                    {
                        yield return new BookmarkEnd(document, name);
                    }

                    break;
                case W.ProofError _:
                    break;
                default:
                    yield return new OpaqueNode(document, element.CloneNode(true), level);
                    break;
            }
        }

        private IEnumerable<Node> ReadInline(OpenXmlElement element)
        {
            switch (element)
            {
                case W.Run run:
                    return ReadRun(run);
                case W.SdtElement sdt:
                    return new Node[] { ReadSdt(sdt, NodeLevel.Inline, ReadInline) };
                case W.Hyperlink hyperlink:
                    return Field(HyperlinkCode(hyperlink), null, hyperlink.ChildElements.SelectMany(ReadInline));
                case W.SimpleField simple:
                    var begin = new W.FieldChar { FieldCharType = W.FieldCharValues.Begin };
                    if (simple.FieldLock != null)
                    {
                        begin.FieldLock = simple.FieldLock.Value;
                    }

                    return Field(simple.Instruction?.Value ?? string.Empty, begin, simple.ChildElements.Where(c => !(c is W.FieldData)).SelectMany(ReadInline));
                case W.CustomXmlRun _:
                    return element.ChildElements.Where(c => !(c is W.CustomXmlProperties)).SelectMany(ReadInline);
                // Smart tags here, like custom XML markup above, are unwrapped and their
                // properties dropped. Aspose.Words keeps them as SmartTag and CustomXmlMarkup
                // nodes.
                case OpenXmlElement smartTag when smartTag.LocalName == "smartTag" && smartTag.NamespaceUri == Xml.WordNamespace:
                    return element.ChildElements.Where(c => c.LocalName != "smartTagPr").SelectMany(ReadInline);
                default:
                    return ReadOther(element, NodeLevel.Inline);
            }
        }

        private string HyperlinkCode(W.Hyperlink hyperlink)
        {
            var code = new StringBuilder(" HYPERLINK");
            var id = hyperlink.Id?.Value;
            var target = id == null ? null : document.MainPart.HyperlinkRelationships.FirstOrDefault(r => r.Id == id)?.Uri?.OriginalString;
            if (target != null)
            {
                code.Append(" \"").Append(target).Append('"');
            }

            if (hyperlink.Anchor?.Value != null)
            {
                code.Append(" \\l \"").Append(hyperlink.Anchor.Value).Append('"');
            }

            if (hyperlink.Tooltip?.Value != null)
            {
                code.Append(" \\o \"").Append(hyperlink.Tooltip.Value).Append('"');
            }

            if (hyperlink.TargetFrame?.Value != null)
            {
                code.Append(" \\t \"").Append(hyperlink.TargetFrame.Value).Append('"');
            }

            return code.Append(' ').ToString();
        }

        private IEnumerable<Node> Field(string code, W.FieldChar begin, IEnumerable<Node> result)
        {
            yield return new FieldStart(document, begin);
            yield return new Run(document, code);
            yield return new FieldSeparator(document);
            foreach (var node in result)
            {
                yield return node;
            }

            yield return new FieldEnd(document);
        }

        /// <summary>Splits a w:r into runs of text and the field characters, shapes and other items it holds.</summary>
        private IEnumerable<Node> ReadRun(W.Run element)
        {
            var properties = element.RunProperties;
            var text = new StringBuilder();
            var produced = false;

            W.RunProperties Formatting() => (W.RunProperties)properties?.CloneNode(true);

            Node Flush()
            {
                if (text.Length == 0)
                {
                    return null;
                }

                var run = new Run(document, text.ToString()) { rPr = Formatting() };
                text.Clear();
                return run;
            }

            foreach (var child in element.ChildElements)
            {
                Node special = null;
                switch (child)
                {
                    case W.RunProperties _:
                    case W.LastRenderedPageBreak _:
                        continue;
                    case W.Text t:
                        text.Append(t.Text);
                        continue;
                    case W.FieldCode code:
                        text.Append(code.Text);
                        continue;
                    case W.TabChar _:
                        text.Append('\t');
                        continue;
                    case W.CarriageReturn _:
                        text.Append('\v');
                        continue;
                    case W.NoBreakHyphen _:
                        text.Append('\u001e');
                        continue;
                    case W.SoftHyphen _:
                        text.Append('\u001f');
                        continue;
                    case W.Break br:
                        var type = br.Type?.Value;
                        text.Append(type == W.BreakValues.Page ? '\f' : type == W.BreakValues.Column ? '\u000e' : '\v');
                        continue;
                    case W.FieldChar fieldChar:
                        var kind = fieldChar.FieldCharType?.Value;
                        var copy = (W.FieldChar)fieldChar.CloneNode(true);
                        special = kind == W.FieldCharValues.Begin ? new FieldStart(document, copy)
                            : kind == W.FieldCharValues.Separate ? new FieldSeparator(document, copy)
                            : (Node)new FieldEnd(document, copy);
                        ((Inline)special).rPr = Formatting();
                        break;
                    case W.Drawing _:
                    case W.Picture _:
                    case W.EmbeddedObject _:
                    case AlternateContent _:
                        special = new Shape(document, child.CloneNode(true)) { rPr = Formatting() };
                        break;
                    default:
                        var item = new W.Run();
                        if (properties != null)
                        {
                            item.AppendChild(properties.CloneNode(true));
                        }

                        item.AppendChild(child.CloneNode(true));
                        special = new OpaqueNode(document, item, NodeLevel.Inline);
                        break;
                }

                var pending = Flush();
                if (pending != null)
                {
                    yield return pending;
                }

                produced = true;
                yield return special;
            }

            var last = Flush();
            if (last != null || !produced)
            {
                yield return last ?? new Run(document, string.Empty) { rPr = Formatting() };
            }
        }
    }
}
