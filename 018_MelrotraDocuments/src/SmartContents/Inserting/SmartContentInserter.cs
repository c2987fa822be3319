/*
 * Inserts a batch of smart contents into the document at their named bookmarks. For the whole
 * batch, a bookmark with a fixed name sits at the document end, so content targeting that name
 * lands there; it is removed afterwards. Finally the first section's original paper size is
 * applied to every section. For each content, a missing bookmark is only logged. Otherwise a
 * bookmark that spans a table is widened to cover the whole table, unless the call comes from the
 * smart template updater. Replace contents then clear the bookmark, and the appender adds the
 * content.
 */
using System.Collections.Generic;
using System.Linq;
using Appccelerate.IO;
using Aspose.Words;
using Aspose.Words.Tables;
using Melrotra.Logging;

namespace Melrotra.Documents.SmartContents.Inserting
{
    public class SmartContentInserter : ISmartContentInserter
    {
        private readonly RuntimeContainerDependency<Document> document;
        private readonly SmartContentToBookmarkAppender smartContentToBookmarkAppender;
        private readonly ILogger logger;

        /// <summary>
        /// Bookmark text equal to either entry counts as already empty, so it is not rewritten.
        /// </summary>
        private static readonly string[] ValuesOfEmptyBookmark = { string.Empty, "\a\a" };
        public const string EndOfDocumentPseudoBookmarkName = "3ece8cc607844e6e9e08e100f41de785";

        /// <summary>
        /// Set at the start of each InsertContents call and read by the per-content steps, so those
        /// steps rely on that call order.
        /// </summary>
        private bool removeIfBookmarkInTable = false;

        public SmartContentInserter(
            RuntimeContainerDependency<Document> document,
            SmartContentToBookmarkAppender smartContentToBookmarkAppender,
            ILogger logger)
        {
            this.document = document;
            this.smartContentToBookmarkAppender = smartContentToBookmarkAppender;
            this.logger = logger;
        }

        private Document Document => document.Value;

        public void InsertContents(IReadOnlyCollection<SmartContentData> contents, bool isCalledFromSmartTemplateUpdater = false)
        {
            // Table adjustments run only when the call does not come from the smart template
            // updater.
            removeIfBookmarkInTable = !isCalledFromSmartTemplateUpdater;

            // Read before any content is inserted, then applied at the end to every section,
            // including sections the contents added.
            var originalPaperSize = Document.FirstSection.PageSetup.PaperSize;
            InsertPseudoBookmarksAtEndOfDocument(EndOfDocumentPseudoBookmarkName);
            foreach (var content in contents)
            {
                Insert(content, isCalledFromSmartTemplateUpdater);
            }
            RemovePseudoBookmarksAtEndOfDocument(EndOfDocumentPseudoBookmarkName);
            SetPaperSizeOnAllSections(originalPaperSize);
        }

        private void Insert(SmartContentData content, bool isCalledFromSmartTemplateUpdater = false)
        {
            var isBookmarkNotInDocument = BookmarkMissingInDocument(Document, content.Bookmark);
            if (isBookmarkNotInDocument)
            {
                logger.LogBookmarkDoesNotExist(content.Bookmark);
            }
            else
            {
                MoveBookmarkStartToFirstCellAndMoveBookmarkEndToFirstParagraphAfterTableIfEitherIsInTable(content.Bookmark);
                ClearBookmarkIfInsertionMethodIsReplace(content);
                smartContentToBookmarkAppender.AppendContentAtBookmark(document, content, isCalledFromSmartTemplateUpdater);
            }
        }

        private void MoveBookmarkStartToFirstCellAndMoveBookmarkEndToFirstParagraphAfterTableIfEitherIsInTable(string bookmarkName)
        {
            if (!removeIfBookmarkInTable)
            {
                return;
            }

            var bookmark = Document.Range.Bookmarks[bookmarkName];

            // A bookmark wholly inside one cell is left where it is; one that starts or ends in a
            // table is stretched over the whole table.
            var bookmarkIsInTable = bookmark.AreStartAndEndInSameCell();
            if (bookmarkIsInTable)
            {
                return;
            }

            MoveBookmarkStartToFirstCellOfTableIfBookmarkStartIsInTable(bookmark);
            MoveBookmarkEndIntoNextParagraphOutsideOfTableIfBookmarkEndIsInTable(bookmark);
        }

        private void MoveBookmarkStartToFirstCellOfTableIfBookmarkStartIsInTable(Bookmark bookmark)
        {
            var tableIfAny = bookmark.BookmarkStart.FindAncestorOfTypeOrDefault<Table>();
            if (tableIfAny != null)
            {
                bookmark.BookmarkStart.Remove();
                // The start goes to the beginning of the table's first cell, so a start in row 3
                // ends up before the first paragraph of row 1.
                tableIfAny.FirstRow.FirstCell.FirstParagraph.PrependChild(new BookmarkStart(Document, bookmark.Name));
            }
        }

        private void MoveBookmarkEndIntoNextParagraphOutsideOfTableIfBookmarkEndIsInTable(Bookmark bookmark)
        {
            var tableIfAny = bookmark.BookmarkEnd.FindAncestorOfTypeOrDefault<Table>();
            if (tableIfAny != null)
            {
                bookmark.BookmarkEnd.Remove();
                var nextParagraph = tableIfAny.NextSibling;
                // Siblings that are not paragraphs, such as another table, are skipped until a
                // paragraph is found.
                while (!(nextParagraph is Paragraph))
                {
                    nextParagraph = nextParagraph.NextSibling;
                }
                ((Paragraph)nextParagraph).PrependChild(new BookmarkEnd(Document, bookmark.Name));
            }
        }

        private void ClearBookmarkIfInsertionMethodIsReplace(SmartContentData content)
        {
            if (content.InsertionMethod == InsertionMethod.Replace)
            {
                var bookmark = Document.Range.Bookmarks[content.Bookmark];

                if (removeIfBookmarkInTable)
                {
                    var tableIfAny = bookmark.BookmarkStart.FindAncestorOfTypeOrDefault<Table>();
                    // After the earlier move, the start sits in the table's first cell and the end
                    // in the paragraph after the table. The walk below therefore removes the table
                    // and every sibling up to that paragraph, which is kept.
                    if (tableIfAny != null && !bookmark.AreStartAndEndInSameCell())
                    {
                        // Delete all content between BookmarkStart and BookmarkEnd
                        Node nodeRef = tableIfAny;
                        while (nodeRef != bookmark.BookmarkEnd.ParentNode)
                        {
                            var currentNode = nodeRef;
                            nodeRef = nodeRef.NextSibling;
                            currentNode.Remove();
                        }

                        // Add BookmarkStart object at start of bookmark
                        bookmark.BookmarkEnd.ParentNode.PrependChild(bookmark.BookmarkStart);
                    }
                }

                var bookmarkHasNoValue = ValuesOfEmptyBookmark.Contains(bookmark.Text);
                if (!bookmarkHasNoValue)
                {
                    // Assigning empty text removes what the bookmark encloses.
                    bookmark.Text = string.Empty;
                }
            }
        }

        private static bool BookmarkMissingInDocument(Document targetDocument, string bookmarkName)
        {
            var bookmark = targetDocument.GetBookmarkIn(bookmarkName);
            return bookmark == null;
        }

        private void InsertPseudoBookmarksAtEndOfDocument(string endOfDocumentPseudoBookmarkName)
        {
            var builder = new DocumentBuilder(Document);
            builder.MoveToDocumentEnd();
            builder.StartBookmark(endOfDocumentPseudoBookmarkName);
            builder.EndBookmark(endOfDocumentPseudoBookmarkName);
        }

        private void RemovePseudoBookmarksAtEndOfDocument(string endOfDocumentPseudoBookmarkName)
        {
            // Removing the bookmark drops only the marker, not content inserted at it.
            Document.Range.Bookmarks[endOfDocumentPseudoBookmarkName].Remove();
        }

        private void SetPaperSizeOnAllSections(PaperSize paperSize)
        {
            foreach (var section in Document.Sections.Cast<Section>())
            {
                section.PageSetup.PaperSize = paperSize;
            }
        }
    }
}
