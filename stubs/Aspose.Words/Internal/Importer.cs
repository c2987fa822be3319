// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System;
    using System.Globalization;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Copies nodes between documents. Styles are matched by name and the destination's style wins;
    /// missing styles are copied with their base styles. Lists are copied as new lists (once per
    /// source list). Parts and external targets the nodes point to (images, headers, hyperlinks,
    /// embedded objects) are copied into the target package and their relationship ids rewritten.
    /// </summary>
    internal sealed class Importer
    {
        private readonly Document source;
        private readonly Document target;
        private readonly ImportMaps maps;

        private Importer(Document source, Document target)
        {
            this.source = source;
            this.target = target;
            if (!target.importMaps.TryGetValue(source, out maps))
            {
                maps = new ImportMaps();
                target.importMaps[source] = maps;
            }
        }

        public static Node Import(Document target, Node node, bool deep)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            if (node is Document)
            {
                throw new ArgumentException("A whole document cannot be imported; import its sections.");
            }

            var copy = node.CloneTo(target, deep);
            var source = (Document)node.Document;
            if (source != target)
            {
                var importer = new Importer(source, target);
                importer.Remap(copy);
                importer.CarryNamespaces();
            }

            return copy;
        }

        /// <summary>
        /// Declares the source's namespace prefixes on the target's w:document, so prefixes named in
        /// attribute values (mc:Choice Requires, mc:Ignorable) of imported content stay defined.
        /// </summary>
        private void CarryNamespaces()
        {
            var sourceRoot = source.MainPart.Document;
            var targetRoot = target.MainPart.Document;
            foreach (var declaration in sourceRoot.NamespaceDeclarations.ToList())
            {
                if (targetRoot.LookupNamespace(declaration.Key) == null)
                {
                    targetRoot.AddNamespaceDeclaration(declaration.Key, declaration.Value);
                }
            }

            var ignorable = sourceRoot.MCAttributes?.Ignorable?.Value;
            if (!string.IsNullOrEmpty(ignorable))
            {
                var prefixes = (targetRoot.MCAttributes?.Ignorable?.Value ?? string.Empty)
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                prefixes.AddRange(ignorable.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Where(p => !prefixes.Contains(p)));
                targetRoot.MCAttributes ??= new MarkupCompatibilityAttributes();
                targetRoot.MCAttributes.Ignorable = string.Join(" ", prefixes);
            }
        }

        private void Remap(Node node)
        {
            foreach (var element in node.Payload)
            {
                RemapElement(element);
            }

            if (node is CompositeNode composite)
            {
                foreach (var child in composite.Descendants())
                {
                    foreach (var element in child.Payload)
                    {
                        RemapElement(element);
                    }
                }
            }
        }

        private void RemapElement(OpenXmlElement root)
        {
            foreach (var element in new[] { root }.Concat(root.Descendants()))
            {
                switch (element)
                {
                    case W.ParagraphStyleId paragraphStyle:
                        paragraphStyle.Val = MapStyle(paragraphStyle.Val?.Value);
                        break;
                    case W.RunStyle runStyle:
                        runStyle.Val = MapStyle(runStyle.Val?.Value);
                        break;
                    case W.TableStyle tableStyle:
                        tableStyle.Val = MapStyle(tableStyle.Val?.Value);
                        break;
                    case W.NumberingId numberingId when numberingId.Val != null && numberingId.Val.Value != 0:
                        numberingId.Val = MapList(numberingId.Val.Value);
                        break;
                }

                foreach (var attribute in element.GetAttributes().Where(a => a.NamespaceUri == Xml.RelationshipNamespace).ToList())
                {
                    var mapped = MapRelationship(attribute.Value);
                    if (mapped != attribute.Value)
                    {
                        element.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, mapped));
                    }
                }
            }
        }

        /// <summary>
        /// A source style whose name matches a target style of the same type always takes the
        /// target's definition, as in Aspose.Words' UseDestinationStyles mode. Import in this stub
        /// has no counterpart to Aspose.Words' KeepSourceFormatting or KeepDifferentStyles modes.
        /// </summary>
        private string MapStyle(string id)
        {
            if (id == null)
            {
                return null;
            }

            if (maps.Styles.TryGetValue(id, out var mapped))
            {
                return mapped;
            }

            var style = source.Styles.ElementById(id);
            if (style == null)
            {
                return id;
            }

            var name = style.StyleName?.Val?.Value;
            var existing = target.Styles.Elements.FirstOrDefault(s => name != null
                && string.Equals(s.StyleName?.Val?.Value, name, StringComparison.OrdinalIgnoreCase)
                && (s.Type?.Value ?? W.StyleValues.Paragraph) == (style.Type?.Value ?? W.StyleValues.Paragraph));
            if (existing != null)
            {
                maps.Styles[id] = existing.StyleId?.Value;
                return existing.StyleId?.Value;
            }

            var copy = (W.Style)style.CloneNode(true);
            var newId = id;
            for (var i = 1; target.Styles.ElementById(newId) != null; i++)
            {
                newId = id + i.ToString(CultureInfo.InvariantCulture);
            }

            copy.StyleId = newId;
            copy.Default = null;
            maps.Styles[id] = newId;
            target.StylesRoot().AppendChild(copy);
            foreach (var reference in copy.ChildElements.OfType<W.String253Type>().Where(r => r is W.BasedOn || r is W.NextParagraphStyle || r is W.LinkedStyle).ToList())
            {
                reference.Val = MapStyle(reference.Val?.Value);
            }

            foreach (var properties in copy.ChildElements.Where(c => c is W.StyleParagraphProperties || c is W.StyleRunProperties).ToList())
            {
                RemapElement(properties);
            }

            return newId;
        }

        private int MapList(int numberingId)
        {
            if (maps.Lists.TryGetValue(numberingId, out var mapped))
            {
                return mapped;
            }

            var sourceNumbering = source.NumberingRoot(false);
            var instance = sourceNumbering?.Elements<W.NumberingInstance>().FirstOrDefault(n => n.NumberID?.Value == numberingId);
            var abstractId = instance?.AbstractNumId?.Val?.Value;
            var abstractNum = sourceNumbering?.Elements<W.AbstractNum>().FirstOrDefault(a => a.AbstractNumberId?.Value == abstractId);
            if (instance == null || abstractNum == null)
            {
                return numberingId;
            }

            var numbering = target.NumberingRoot(true);
            var newAbstractId = numbering.Elements<W.AbstractNum>().Select(a => a.AbstractNumberId?.Value ?? 0).DefaultIfEmpty(-1).Max() + 1;
            var newNumberingId = numbering.Elements<W.NumberingInstance>().Select(n => n.NumberID?.Value ?? 0).DefaultIfEmpty(0).Max() + 1;
            maps.Lists[numberingId] = newNumberingId;

            var abstractCopy = (W.AbstractNum)abstractNum.CloneNode(true);
            abstractCopy.AbstractNumberId = newAbstractId;
            abstractCopy.Nsid = new W.Nsid { Val = new Random().Next().ToString("X8", CultureInfo.InvariantCulture) };
            var lastAbstract = numbering.Elements<W.AbstractNum>().LastOrDefault();
            if (lastAbstract != null)
            {
                numbering.InsertAfter(abstractCopy, lastAbstract);
            }
            else
            {
                var firstInstance = numbering.Elements<W.NumberingInstance>().FirstOrDefault();
                if (firstInstance != null)
                {
                    numbering.InsertBefore(abstractCopy, firstInstance);
                }
                else
                {
                    numbering.AppendChild(abstractCopy);
                }
            }

            var instanceCopy = (W.NumberingInstance)instance.CloneNode(true);
            instanceCopy.NumberID = newNumberingId;
            instanceCopy.AbstractNumId = new W.AbstractNumId { Val = newAbstractId };
            var lastInstance = numbering.Elements<W.NumberingInstance>().LastOrDefault();
            if (lastInstance != null)
            {
                numbering.InsertAfter(instanceCopy, lastInstance);
            }
            else
            {
                numbering.InsertAfter(instanceCopy, abstractCopy);
            }

            foreach (var level in abstractCopy.Elements<W.Level>().Concat(instanceCopy.Descendants<W.Level>()))
            {
                RemapElement(level);
            }

            return newNumberingId;
        }

        private string MapRelationship(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return id;
            }

            if (maps.Relationships.TryGetValue(id, out var mapped))
            {
                return mapped;
            }

            var sourceMain = source.MainPart;
            var targetMain = target.MainPart;
            var part = sourceMain.Parts.Where(p => p.RelationshipId == id).Select(p => p.OpenXmlPart).FirstOrDefault();
            if (part != null)
            {
                mapped = targetMain.GetIdOfPart(targetMain.AddPart(part));
            }
            else if (sourceMain.HyperlinkRelationships.FirstOrDefault(r => r.Id == id) is HyperlinkRelationship link)
            {
                mapped = targetMain.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id;
            }
            else if (sourceMain.ExternalRelationships.FirstOrDefault(r => r.Id == id) is ExternalRelationship external)
            {
                mapped = targetMain.AddExternalRelationship(external.RelationshipType, external.Uri).Id;
            }
            else
            {
                mapped = id;
            }

            maps.Relationships[id] = mapped;
            return mapped;
        }
    }
}
