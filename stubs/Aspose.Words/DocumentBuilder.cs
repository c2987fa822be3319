// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Linq;
    using Aspose.Words.Drawing;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// Writes at a cursor: a position inside a paragraph (or inline content control) before a
    /// node, or at its end. Written runs take the formatting found at the cursor.
    /// </summary>
    public class DocumentBuilder
    {
        private readonly Document document;
        private CompositeNode container;
        private Node before;
        private W.RunProperties formatting;

        public DocumentBuilder(Document doc)
        {
            document = doc ?? throw new ArgumentNullException(nameof(doc));
            var paragraph = document.Descendants().OfType<Paragraph>().FirstOrDefault();
            if (paragraph == null)
            {
                paragraph = new Paragraph(document);
                document.FirstSection.Body.AppendChild(paragraph);
            }

            SetCursor(paragraph, paragraph.first);
        }

        /// <summary>The formatting of text written next.</summary>
        public Font Font => Font.ForProperties(document, create => create ? formatting ??= new W.RunProperties() : formatting, CurrentParagraph);

        /// <summary>The formatting of the paragraph at the cursor.</summary>
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(CurrentParagraph(), style => Font.Style = style);

        public PageSetup PageSetup => ((Section)container.GetAncestor(NodeType.Section) ?? document.FirstSection).PageSetup;

        /// <summary>Moves before an inline node, or to the start of a paragraph (the first paragraph inside other composites).</summary>
        public void MoveTo(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            if (node.Document != document)
            {
                throw new ArgumentException("The node belongs to another document.");
            }

            if (node is Paragraph paragraph)
            {
                SetCursor(paragraph, paragraph.first);
            }
            else if (node.parent != null && node.parent.CanHold(new Run(document)))
            {
                SetCursor(node.parent, node);
            }
            else
            {
                MoveToFirstParagraphFrom(node);
            }
        }

        /// <summary>Moves just after the start of the bookmark; false when there is no such bookmark.</summary>
        public bool MoveToBookmark(string bookmarkName)
        {
            var bookmark = document.Range.Bookmarks[bookmarkName];
            if (bookmark == null)
            {
                return false;
            }

            var start = bookmark.BookmarkStart;
            if (start.parent != null && start.parent.CanHold(new Run(document)))
            {
                SetCursor(start.parent, start.next);
            }
            else
            {
                MoveToFirstParagraphFrom(start);
            }

            return true;
        }

        public void MoveToDocumentEnd()
        {
            var paragraph = document.LastChild is Section section ? section.Body?.Descendants().OfType<Paragraph>().LastOrDefault() : null;
            if (paragraph == null)
            {
                paragraph = new Paragraph(document);
                ((Section)document.LastChild).Body.AppendChild(paragraph);
            }

            SetCursor(paragraph, null);
        }

        /// <summary>Writes text: "\r" (or "\n", "\r\n") starts a new paragraph; "\v", "\f" and "\t" stay in the run as breaks and tabs.</summary>
        public void Write(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var pieces = text.Replace("\r\n", "\r").Replace('\n', '\r').Split('\r');
            for (var i = 0; i < pieces.Length; i++)
            {
                if (i > 0)
                {
                    BreakParagraph();
                }

                if (pieces[i].Length > 0)
                {
                    Insert(new Run(document, pieces[i]) { rPr = (W.RunProperties)formatting?.CloneNode(true) });
                }
            }
        }

        public BookmarkStart StartBookmark(string bookmarkName) => Insert(new BookmarkStart(document, bookmarkName));

        public BookmarkEnd EndBookmark(string bookmarkName) => Insert(new BookmarkEnd(document, bookmarkName));

        /// <summary>Inserts an inline picture (PNG, JPEG, GIF or BMP) sized from its pixels and resolution.</summary>
        public Shape InsertImage(byte[] imageBytes)
        {
            var shape = Shape.CreateImage(document, imageBytes);
            shape.rPr = (W.RunProperties)formatting?.CloneNode(true);
            return Insert(shape);
        }

        private T Insert<T>(T node)
            where T : Node
        {
            container.InsertBefore(node, before);
            return node;
        }

        private Paragraph CurrentParagraph() => container as Paragraph ?? container.FindParentParagraph();

        private void SetCursor(CompositeNode newContainer, Node newBefore)
        {
            container = newContainer;
            before = newBefore;
            var runAtCursor = newBefore as Run ?? (newBefore != null ? newBefore.prev as Run : newContainer.LastChild as Run)
                ?? newContainer.Children().OfType<Run>().FirstOrDefault();
            formatting = (W.RunProperties)runAtCursor?.rPr?.CloneNode(true);
            if (runAtCursor == null && newContainer is Paragraph paragraph && paragraph.pPr?.ParagraphMarkRunProperties != null)
            {
                formatting = new W.RunProperties(paragraph.pPr.ParagraphMarkRunProperties.ChildElements.Select(e => e.CloneNode(true)));
            }
        }

        private void MoveToFirstParagraphFrom(Node node)
        {
            for (var n = node; n != null; n = n.NextInDocument())
            {
                if (n is Paragraph paragraph)
                {
                    SetCursor(paragraph, paragraph.first);
                    return;
                }
            }

            MoveToDocumentEnd();
        }

        /// <summary>Splits the paragraph at the cursor; the cursor goes to the start of the new paragraph.</summary>
        private void BreakParagraph()
        {
            if (!(container is Paragraph paragraph) || paragraph.parent == null)
            {
                Insert(new Run(document, ControlChar.LineBreak) { rPr = (W.RunProperties)formatting?.CloneNode(true) });
                return;
            }

            var next = new Paragraph(document) { pPr = (W.ParagraphProperties)paragraph.pPr?.CloneNode(true) };
            paragraph.parent.InsertAfter(next, paragraph);
            while (before != null)
            {
                var moving = before;
                before = before.next;
                next.AppendInternal(moving);
            }

            container = next;
            before = next.first;
        }
    }
}
