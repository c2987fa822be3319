// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DocumentFormat.OpenXml;

    public enum NodeType
    {
        Document,
        Section,
        Body,
        Table,
        Row,
        Cell,
        Paragraph,
        Run,
        BookmarkStart,
        BookmarkEnd,
        FieldStart,
        FieldSeparator,
        FieldEnd,
        Shape,
        StructuredDocumentTag,
        SpecialChar,
    }

    /// <summary>Where a node may stand: in a story (block), in a paragraph (inline), in a table or in a row.</summary>
    internal enum NodeLevel
    {
        Block,
        Inline,
        Row,
        Cell,
        Other,
    }

    /// <summary>
    /// A node of the document tree. Nodes are linked to their siblings and parent; the OpenXml
    /// property elements of a node (pPr, rPr, sectPr, ...) are held by the node itself.
    /// </summary>
    public abstract class Node
    {
        internal DocumentBase doc;
        internal CompositeNode parent;
        internal Node prev;
        internal Node next;

        internal Node(DocumentBase doc)
        {
            this.doc = doc;
        }

        public DocumentBase Document => doc;

        public CompositeNode ParentNode => parent;

        public Node NextSibling => next;

        public Node PreviousSibling => prev;

        public abstract NodeType NodeType { get; }

        public Range Range => new Range(this);

        internal virtual NodeLevel Placement => NodeLevel.Inline;

        /// <summary>The OpenXml elements this node owns (used to carry styles, lists and relationships on import).</summary>
        internal virtual IEnumerable<OpenXmlElement> Payload => Enumerable.Empty<OpenXmlElement>();

        public void Remove()
        {
            parent?.RemoveChild(this);
        }

        public Node Clone(bool isCloneChildren) => CloneTo(doc, isCloneChildren);

        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            for (var p = parent; p != null; p = p.parent)
            {
                if (p.NodeType == ancestorType)
                {
                    return p;
                }
            }

            return null;
        }

        internal abstract Node CloneTo(DocumentBase target, bool deep);

        /// <summary>Appends the text of this node the way Range.Text shows it.</summary>
        internal virtual void AppendText(StringBuilder text, Action<Node, int> visit)
        {
            visit?.Invoke(this, text.Length);
        }

        internal Paragraph FindParentParagraph() => (Paragraph)GetAncestor(NodeType.Paragraph);

        /// <summary>Next node in document order without entering this node's children.</summary>
        internal Node NextSkippingChildren()
        {
            for (var n = this; n != null; n = n.parent)
            {
                if (n.next != null)
                {
                    return n.next;
                }
            }

            return null;
        }

        /// <summary>Next node in document order (depth first).</summary>
        internal Node NextInDocument()
        {
            if (this is CompositeNode c && c.first != null)
            {
                return c.first;
            }

            return NextSkippingChildren();
        }

        internal bool IsDescendantOf(Node ancestor)
        {
            for (var p = parent; p != null; p = p.parent)
            {
                if (p == ancestor)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The largest nodes lying completely after start and before end in document order.
        /// Empty when end does not follow start.
        /// </summary>
        internal static List<Node> NodesBetween(Node start, Node end)
        {
            var result = new List<Node>();
            var endAncestors = new HashSet<Node>();
            for (Node x = end; x != null; x = x.parent)
            {
                endAncestors.Add(x);
            }

            var n = start.NextSkippingChildren();
            while (n != null && n != end)
            {
                if (endAncestors.Contains(n))
                {
                    n = ((CompositeNode)n).first;
                    continue;
                }

                result.Add(n);
                n = n.NextSkippingChildren();
            }

            return n == null ? new List<Node>() : result;
        }
    }
}
