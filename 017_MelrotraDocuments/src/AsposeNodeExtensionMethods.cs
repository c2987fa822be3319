/*
 * Moves, deletes and restyles Aspose.Words nodes between containers, and tests where a bookmark's
 * two ends sit relative to cells and paragraphs. The Try* insert helpers call the plain Aspose
 * insert; when it throws and the target is a content control, they retry inside that control's
 * last child. Child collections are copied to arrays or lists before nodes are removed, so
 * removals do not disturb the enumeration.
 */
namespace Melrotra.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Aspose.Words.Tables;
    using Castle.Core.Internal;

    public static partial class AsposeNodeExtensionMethods
    {
        /// <summary>
        /// Moves the source's children, from reference to the last one, to the end of the target in
        /// their original order. Each node is taken from the source's end and inserted after the
        /// target's original last child. Example: source [a, b, ref, c, d] and target [x] become
        /// [a, b] and [x, ref, c, d]. If reference is not in the source, every child moves.
        /// </summary>
        public static void MoveChildElementsIncludingAfter(this CompositeNode sourceNode, Node reference, CompositeNode targetNode)
        {
            // Captured once, so each later insert lands in front of the nodes already moved; with
            // an empty target this is null.
            var lastChild = targetNode.LastChild;
            Node child;
            do
            {
                child = sourceNode.LastChild;
                if (child == null)
                {
                    break;
                }

                sourceNode.RemoveChild(child);
                targetNode.TryInsertAfter(child, lastChild);
            }
            while (child != reference);
        }

        /// <summary>
        /// Moves nodes from the source's parent into the target's parent. Each node goes after the
        /// one moved before it, starting right after targetNode. The loop stops when no node comes
        /// back or once the source node itself has moved.
        /// </summary>
        public static void MoveElementsAfter(this Node sourceNode, Node targetNode)
        {
            var current = targetNode;
            while (true)
            {
                var child = sourceNode.GetNextNodeAs<Node>();
                if (child == null)
                {
                    break;
                }

                sourceNode.ParentNode.RemoveChild(child);
                targetNode.ParentNode.TryInsertAfter(child, current);
                current = child;
                if (child == sourceNode)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps reference and every child before it and removes the rest: [a, b, ref, c, d] leaves
        /// [a, b, ref]. If reference is not a child, nothing is removed. A null reference matches
        /// the first child, so every child goes.
        /// </summary>
        public static void RemoveElementsAfter(this CompositeNode node, Node reference)
        {
            node.ChildNodes.ToArray()
                .SkipWhile(child => child.PreviousSibling != reference)
                .ToList()
                .RemoveFromDocument();
        }

        /// <summary>
        /// Removes the children before reference; if reference is not among them, TakeWhile never
        /// stops and every child is removed.
        /// </summary>
        public static void RemoveElementsBefore(this CompositeNode node, Node reference)
        {
            node.ChildNodes.ToArray()
                .TakeWhile(child => child != reference)
                .ToList()
                .RemoveFromDocument();
        }

        /// <summary>
        /// Removes the siblings strictly between startNode and endNode. endNode must be a later
        /// sibling, or null to remove everything after startNode; the next sibling is read before
        /// Remove detaches the current one.
        /// </summary>
        public static void RemoveSiblingsBefore(this Node startNode, Node endNode)
        {
            var current = startNode.NextSibling;
            while (current != endNode)
            {
                var previous = current;
                current = current.NextSibling;
                previous.Remove();
            }
        }

        /// <summary>
        /// Children are prepended from last to first, so they keep their order: [a, b, c] into [x]
        /// gives [a, b, c, x]. The emptied source is then removed.
        /// </summary>
        public static void PrependChildrenOfSourceAndRemoveSource(this CompositeNode target, CompositeNode source)
        {
            foreach (var child in source.ChildNodes.ToArray().Reverse())
            {
                source.RemoveChild(child);
                target.TryPrependChild(child);
            }

            source.Remove();
        }

        /// <summary>
        /// Appends in the original order, then removes the emptied source.
        /// </summary>
        public static void AppendChildrenOfSourceAndRemoveSource(this CompositeNode target, CompositeNode source)
        {
            foreach (var child in source.ChildNodes.ToArray())
            {
                source.RemoveChild(child);
                target.TryAppendChild(child);
            }

            source.Remove();
        }

        /// <summary>
        /// Each child is inserted after the same target, walking in reverse, so the children follow
        /// target in their original order; source is then removed.
        /// </summary>
        public static void InsertChildrenOfSource(this Node target, CompositeNode source, bool applyFormatAndStyle)
        {
            var sourceChildNodes = source.ChildNodes.Reverse().ToList();
            var refParent = target.ParentNode;
            foreach (var child in sourceChildNodes)
            {
                source.RemoveChild(child);
                refParent.InsertAfter(child, target);
            }

            source.Remove();
        }

        public static bool AreStartAndEndInSameCell(this Bookmark bookmark)
        {
            var startCell = bookmark.BookmarkStart.FindAncestorOfTypeOrDefault<Cell>();
            var endCell = bookmark.BookmarkEnd.FindAncestorOfTypeOrDefault<Cell>();

            // The null check stops two ends that lie outside any table from counting as one cell.
            return startCell != null && startCell == endCell;
        }

        /// <summary>
        /// True when at least one end of the bookmark sits inside a table cell and the two ends
        /// are not in the same cell.
        /// </summary>
        public static bool AreStartAndEndInTableCellButNotSameCell(this Bookmark bookmark)
        {
            var startCell = bookmark.BookmarkStart.FindAncestorOfTypeOrDefault<Cell>();
            var endCell = bookmark.BookmarkEnd.FindAncestorOfTypeOrDefault<Cell>();

            // Two ends outside any table both give null, so the result is false.
            return startCell != endCell;
        }

        public static bool AreStartAndEndInSameParagraph(this Bookmark bookmark)
        {
            var startParagraph = bookmark.BookmarkStart.FindAncestorOfTypeOrDefault<Paragraph>();
            var endParagraph = bookmark.BookmarkEnd.FindAncestorOfTypeOrDefault<Paragraph>();

            return startParagraph != null && startParagraph == endParagraph;
        }

        /// <summary>
        /// With one paragraph holding both ends, only the first paragraph is checked for both
        /// markers. Otherwise the first paragraph must open with the start and the last must close
        /// with the end. An empty list, or an empty first or last paragraph, gives false.
        /// </summary>
        public static bool AreWrappedByBookmark(this List<Paragraph> paragraphs, Bookmark bookmark)
        {
            var first = paragraphs.FirstOrDefault();
            var last = paragraphs.LastOrDefault();

            bool firstWrapped, lastWrapped;
            if (AreStartAndEndInSameParagraph(bookmark))
            {
                firstWrapped = first != null && !first.ChildNodes.IsNullOrEmpty() && first.FirstChild.NodeType == NodeType.BookmarkStart;
                lastWrapped = first != null && !first.ChildNodes.IsNullOrEmpty() && first.LastChild.NodeType == NodeType.BookmarkEnd;
            }
            else
            {
                firstWrapped = first != null && !first.ChildNodes.IsNullOrEmpty() && first.FirstChild.NodeType == NodeType.BookmarkStart;
                lastWrapped = last != null && !last.ChildNodes.IsNullOrEmpty() && last.LastChild.NodeType == NodeType.BookmarkEnd;
            }

            return firstWrapped && lastWrapped;
        }

        public static Bookmark GetBookmarkIn(this CompositeNode node, string bookmarkName)
            => node.Range.Bookmarks[bookmarkName];

        /// <summary>
        /// If the prepend throws and the target is a content control, the node goes into a nested
        /// control that is its last child, checked recursively, or to the start of its last
        /// paragraph. In the paragraph case the target itself is returned, not the inserted node.
        /// Any other failure is rethrown with its stack.
        /// </summary>
        public static Node TryPrependChild(this CompositeNode targetNode, Node newChild)
        {
            try
            {
                return targetNode.PrependChild(newChild);
            }
            catch (Exception)
            {
                if (targetNode is StructuredDocumentTag && targetNode.LastChild is StructuredDocumentTag)
                {
                    return TryPrependChild((StructuredDocumentTag)targetNode.LastChild, newChild);
                }

                if (targetNode is StructuredDocumentTag && targetNode.LastChild is Paragraph)
                {
                    ((Paragraph)targetNode.LastChild).PrependChild(newChild);
                    return targetNode;
                }

                throw;
            }
        }

        /// <summary>
        /// Same fallback as TryPrependChild, but a paragraph fallback puts the node at that
        /// paragraph's end.
        /// </summary>
        public static Node TryAppendChild(this CompositeNode targetNode, Node newChild)
        {
            try
            {
                return targetNode.AppendChild(newChild);
            }
            catch (Exception)
            {
                if (targetNode is StructuredDocumentTag && targetNode.LastChild is StructuredDocumentTag)
                {
                    return TryAppendChild((StructuredDocumentTag)targetNode.LastChild, newChild);
                }

                if (targetNode is StructuredDocumentTag && targetNode.LastChild is Paragraph)
                {
                    ((Paragraph)targetNode.LastChild).AppendChild(newChild);
                    return targetNode;
                }

                throw;
            }
        }

        /// <summary>
        /// In the fallback refChild is dropped: a nested control receives null as the reference,
        /// and the paragraph case inserts after the paragraph's last child.
        /// </summary>
        public static Node TryInsertAfter(this CompositeNode targetNode, Node newChild, Node refChild)
        {
            try
            {
                return targetNode.InsertAfter(newChild, refChild);
            }
            catch (Exception)
            {
                if (targetNode is StructuredDocumentTag && targetNode.LastChild is StructuredDocumentTag)
                {
                    return TryInsertAfter((StructuredDocumentTag)targetNode.LastChild, newChild, null);
                }

                if (targetNode is StructuredDocumentTag && targetNode.LastChild is Paragraph)
                {
                    var targetParagraph = (Paragraph)targetNode.LastChild;
                    var refChildParagraph = targetParagraph.LastChild;
                    targetParagraph.InsertAfter(newChild, refChildParagraph);
                    return targetNode;
                }

                throw;
            }
        }

        /// <summary>
        /// Acts only when target is a paragraph. With applyFormatAndStyle, each paragraph among
        /// childNodes loses its numbering and takes the target's list and level if the target is a
        /// list item. It also takes the target's left indent when the list is wrapped by the
        /// bookmark. Without applyFormatAndStyle, only the target's numbering is removed.
        /// </summary>
        public static void ApplyFormatAndStyleOf(
            this List<Node> childNodes,
            Node target,
            Bookmark bookmark,
            bool applyFormatAndStyle,
            bool isCalledFromSmartTemplateUpdater = false)
        {
            // Returns before any change is made.
            if (isCalledFromSmartTemplateUpdater)
            {
                return;
            }

            if (target.NodeType == NodeType.Paragraph)
            {
                var targetParagraph = (Paragraph)target;
                if (applyFormatAndStyle)
                {
                    var paragraphs = childNodes.Where(x => x.NodeType == NodeType.Paragraph).Cast<Paragraph>().ToList<Paragraph>();
                    foreach (var currentParagraph in paragraphs)
                    {
                        currentParagraph.ListFormat.RemoveNumbers();
                        if (targetParagraph.IsListItem)
                        {
                            currentParagraph.ListFormat.List = targetParagraph.ListFormat.List;
                            currentParagraph.ListFormat.ListLevelNumber = targetParagraph.ListFormat.ListLevelNumber;
                            currentParagraph.ListFormat.ListLevel.Font.Bold = targetParagraph.ListFormat.ListLevel.Font.Bold;
                        }

                        // The runs that follow their paragraph style's bold take the target style's
                        // bold; the shared paragraph style itself stays as it is.
                        var styleBold = currentParagraph.ParagraphFormat.Style.Font.Bold;
                        foreach (var run in currentParagraph.GetChildNodes(NodeType.Run, true).Cast<Run>().Where(x => x.Font.Bold == styleBold))
                        {
                            run.Font.Bold = targetParagraph.ParagraphFormat.Style.Font.Bold;
                        }

                        // Checked over the whole list, so the answer is the same for each
                        // paragraph.
                        if (paragraphs.AreWrappedByBookmark(bookmark))
                        {
                            currentParagraph.ParagraphFormat.LeftIndent = targetParagraph.ParagraphFormat.LeftIndent;
                        }
                    }
                }
                else
                {
                    targetParagraph.ListFormat.RemoveNumbers();
                }
            }
        }

        /// <summary>
        /// Does nothing unless applyFormatAndStyle is set and a style is given. Otherwise the runs
        /// of the paragraphs get the style's font style, color, bold, italic and underline, except
        /// the runs outside the bookmark in the paragraphs that hold its ends.
        /// </summary>
        public static void ApplyFont(this List<Node> childrenOfBookmark, Bookmark bookmark, Style bookmarkStyle, bool applyFormatAndStyle)
        {
            if (applyFormatAndStyle && bookmarkStyle != null)
            {
                var bookmarkFont = bookmarkStyle.Font;
                var runsOfBookmarkStartAndEnd = new List<Run>();

                foreach (var childParagraph in childrenOfBookmark.Where(x => x.NodeType == NodeType.Paragraph).Cast<Paragraph>())
                {
                    List<Node> paragraphChildren = childParagraph.ChildNodes.ToList();
                    if (paragraphChildren.Contains(bookmark.BookmarkStart))
                    {
                        var indexOfStart = paragraphChildren.IndexOf(bookmark.BookmarkStart);
                        // Direct-child runs up to the start are excluded: in [r1, start, r2], r1
                        // is kept and r2 is restyled.
                        var runsBeforeBookmarkStart = paragraphChildren.Take(indexOfStart + 1).Where(x => x.NodeType == NodeType.Run).Cast<Run>().ToList<Run>();
                        runsOfBookmarkStartAndEnd.AddRange(runsBeforeBookmarkStart);
                    }

                    if (paragraphChildren.Contains(bookmark.BookmarkEnd))
                    {
                        var indexOfEnd = paragraphChildren.IndexOf(bookmark.BookmarkEnd);
                        // Direct-child runs from the end marker on are excluded: in [r3, end, r4],
                        // r3 is restyled and r4 is kept.
                        var runsAfterBookmarkEnd = paragraphChildren.Skip(indexOfEnd).Where(x => x.NodeType == NodeType.Run).Cast<Run>().ToList<Run>();
                        runsOfBookmarkStartAndEnd.AddRange(runsAfterBookmarkEnd);
                    }

                    // The deep search also reaches nested runs, but only direct-child runs were
                    // collected for exclusion.
                    foreach (var run in childParagraph.GetChildNodes(NodeType.Run, true).Except(runsOfBookmarkStartAndEnd).Cast<Run>().ToList())
                    {
                        run.Font.Style = bookmarkFont.Style;
                        run.Font.Color = bookmarkFont.Color;
                        run.Font.Bold = bookmarkFont.Bold;
                        run.Font.Italic = bookmarkFont.Italic;
                        run.Font.Underline = bookmarkFont.Underline;
                    }
                }
            }
        }

        private static void RemoveFromDocument(this IEnumerable<Node> nodesToRemove)
        {
            foreach (var node in nodesToRemove)
            {
                node.Remove();
            }
        }
    }
}
