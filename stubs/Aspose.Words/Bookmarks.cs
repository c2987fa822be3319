// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class BookmarkStart : Node
    {
        internal readonly OpenXmlElement element;

        public BookmarkStart(DocumentBase doc, string name)
            : this(doc, name, null)
        {
        }

        internal BookmarkStart(DocumentBase doc, string name, OpenXmlElement element)
            : base(doc)
        {
            Name = name ?? string.Empty;
            this.element = element;
        }

        public override NodeType NodeType => NodeType.BookmarkStart;

        /// <summary>
        /// Read-only in this stub, whereas in Aspose.Words the name of a bookmark start can also be
        /// set.
        /// </summary>
        public string Name { get; }

        internal override Node CloneTo(DocumentBase target, bool deep) => new BookmarkStart(target, Name, element?.CloneNode(true));
    }

    public class BookmarkEnd : Node
    {
        public BookmarkEnd(DocumentBase doc, string name)
            : base(doc)
        {
            Name = name ?? string.Empty;
        }

        public override NodeType NodeType => NodeType.BookmarkEnd;

        /// <summary>
        /// Read-only in this stub, whereas in Aspose.Words the name of a bookmark end can also be
        /// set.
        /// </summary>
        public string Name { get; }

        internal override Node CloneTo(DocumentBase target, bool deep) => new BookmarkEnd(target, Name);
    }

    /// <summary>A bookmark: its start and end markers, found by name in the document.</summary>
    public class Bookmark
    {
        private readonly BookmarkStart originalStart;

        internal Bookmark(BookmarkStart start)
        {
            originalStart = start;
            Name = start.Name;
        }

        /// <summary>
        /// Read-only in this stub, whereas Aspose.Words lets a bookmark be renamed through this
        /// property.
        /// </summary>
        public string Name { get; }

        public BookmarkStart BookmarkStart => Find<BookmarkStart>(NodeType.BookmarkStart) ?? originalStart;

        public BookmarkEnd BookmarkEnd => Find<BookmarkEnd>(NodeType.BookmarkEnd);

        /// <summary>
        /// The text between start and end as Range.Text shows it; setting it replaces everything
        /// between the markers with one run (paragraphs in between are removed and the end paragraph
        /// is joined to the start paragraph).
        /// </summary>
        public string Text
        {
            get
            {
                var start = BookmarkStart;
                var end = BookmarkEnd;
                if (start == null || end == null)
                {
                    return string.Empty;
                }

                int startIndex = -1, endIndex = -1;
                var text = new StringBuilder();
                start.Document.AppendText(text, (node, index) =>
                {
                    if (node == start)
                    {
                        startIndex = index;
                    }
                    else if (node == end)
                    {
                        endIndex = index;
                    }
                });
                return startIndex < 0 || endIndex < startIndex ? string.Empty : text.ToString(startIndex, endIndex - startIndex);
            }

            set
            {
                var start = BookmarkStart;
                var end = BookmarkEnd;
                if (start == null || end == null)
                {
                    return;
                }

                ReplaceBetween(start, end, value);
            }
        }

        public void Remove()
        {
            BookmarkStart?.Remove();
            BookmarkEnd?.Remove();
        }

        /// <summary>Removes everything between two markers and puts the text there as one run.</summary>
        internal static void ReplaceBetween(Node start, Node end, string value, W.RunProperties fallbackFormatting = null)
        {
            var between = Node.NodesBetween(start, end);
            var template = between.SelectMany(n => n is CompositeNode c ? new[] { n }.Concat(c.Descendants()) : new[] { n })
                .OfType<Run>().FirstOrDefault();
            var formatting = template?.rPr ?? fallbackFormatting ?? (start.prev as Run)?.rPr ?? (end.next as Run)?.rPr;
            foreach (var node in between)
            {
                if (node is Tables.Cell cell)
                {
                    // A cell only partly covered keeps its place in the row; its content goes.
                    cell.RemoveAllChildren();
                    cell.AppendChild(new Paragraph(cell.Document));
                }
                else
                {
                    node.Remove();
                }
            }

            var startParagraph = start.parent as Paragraph;
            var endParagraph = end.parent as Paragraph;
            if (startParagraph != null && endParagraph != null && startParagraph != endParagraph
                && startParagraph.parent == endParagraph.parent && startParagraph.next == endParagraph)
            {
                while (endParagraph.first != null)
                {
                    startParagraph.AppendInternal(endParagraph.first);
                }

                endParagraph.Remove();
            }

            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var run = new Run(start.Document, value) { rPr = (W.RunProperties)formatting?.CloneNode(true) };
            if (start.parent != null && start.parent.CanHold(run))
            {
                start.parent.InsertAfter(run, start);
                return;
            }

            for (var n = start.NextInDocument(); n != null; n = n.NextInDocument())
            {
                if (n is Paragraph paragraph)
                {
                    paragraph.PrependChild(run);
                    return;
                }
            }
        }

        private T Find<T>(NodeType type)
            where T : Node
        {
            var document = originalStart.Document;
            if (type == NodeType.BookmarkStart && IsIn(originalStart, document))
            {
                return originalStart as T;
            }

            return document.Descendants().Where(n => n.NodeType == type)
                .FirstOrDefault(n => string.Equals(type == NodeType.BookmarkStart ? ((BookmarkStart)n).Name : ((BookmarkEnd)n).Name, Name, StringComparison.OrdinalIgnoreCase)) as T;
        }

        private static bool IsIn(Node node, Node root)
        {
            for (var n = node; n != null; n = n.parent)
            {
                if (n == root)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>The bookmarks whose start lies in a node.</summary>
    public class BookmarkCollection : IEnumerable<Bookmark>
    {
        private readonly Node node;

        internal BookmarkCollection(Node node)
        {
            this.node = node;
        }

        public int Count => Items().Count();

        /// <summary>The bookmark with this name (compared without case), or null.</summary>
        public Bookmark this[string bookmarkName]
        {
            get
            {
                var start = Starts().FirstOrDefault(s => string.Equals(s.Name, bookmarkName, StringComparison.OrdinalIgnoreCase));
                var bookmark = start == null ? null : new Bookmark(start);
                return bookmark?.BookmarkEnd != null ? bookmark : null;
            }
        }

        public IEnumerator<Bookmark> GetEnumerator() => Items().ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IEnumerable<BookmarkStart> Starts()
            => node is CompositeNode c ? c.Descendants().OfType<BookmarkStart>() : new[] { node as BookmarkStart }.Where(s => s != null);

        private IEnumerable<Bookmark> Items()
        {
            var ends = new HashSet<string>(node.Document.Descendants().OfType<BookmarkEnd>().Select(e => e.Name), StringComparer.OrdinalIgnoreCase);
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            return Starts().Where(s => ends.Contains(s.Name) && seen.Add(s.Name)).Select(s => new Bookmark(s));
        }
    }
}
