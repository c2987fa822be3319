/*
 * Inserts the sections of a content document into a target Aspose.Words document at a named
 * bookmark, then joins the split paragraphs back together. The public appender builds a private
 * Worker from the target and the content data, and the updater flag picks one of two entry paths.
 * Each path looks the bookmark up by name and branches on where its start and end lie: both in one
 * table cell, in different cells, or elsewhere. The cell paths import only the paragraphs of the
 * content's first section. The general path imports whole sections and then folds the first
 * imported section back into the original one.
 */
namespace Melrotra.Documents.SmartContents.Inserting
{
	using Aspose.Words;
	using Aspose.Words.Tables;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class SmartContentToBookmarkAppender
	{
		/// <summary>
		/// With the updater flag set, only the updater path runs. The flag is also stored in the
		/// worker, where InsertContent passes it to the formatting step.
		/// </summary>
		public virtual void AppendContentAtBookmark(Document targetDocument, SmartContentData smartContentData, bool isCalledFromSmartTemplateUpdater = false)
		{
			var worker = new Worker(
				targetDocument,
				smartContentData.Bookmark,
				smartContentData.AsposeDocument,
				smartContentData.InsertionMethod,
				smartContentData.InsertionFormatting,
				isCalledFromSmartTemplateUpdater);

			if (isCalledFromSmartTemplateUpdater)
			{
				worker.InsertContentAtBookmarkForSmartTemplateUpdater();
				return;
			}

			worker.InsertContentAtBookmark();
		}

		/// <summary>
		/// Holds the inputs of one insertion. Most steps look the bookmark up again by name, so
		/// they see the tree as earlier moves left it.
		/// </summary>
		private class Worker
		{
			private readonly Document targetDocument;
			private readonly string insertionBookmark;
			private readonly Document contentDocument;
			private readonly InsertionMethod insertionMethod;
			private readonly InsertionFormatting insertionFormatting;
			private readonly bool isCalledFromSmartTemplateUpdater;

			public Worker(
				Document targetDocument,
				string insertionBookmark,
				Document contentDocument,
				InsertionMethod insertionMethod,
				InsertionFormatting insertionFormatting,
				bool isCalledFromSmartTemplateUpdater = false)
			{
				this.targetDocument = targetDocument;
				this.insertionBookmark = insertionBookmark;
				this.contentDocument = contentDocument;
				this.insertionMethod = insertionMethod;
				this.insertionFormatting = insertionFormatting;
				this.isCalledFromSmartTemplateUpdater = isCalledFromSmartTemplateUpdater;
			}

			/// <summary>
			/// In the same-cell case, the bookmark end is split into its own paragraph and the
			/// content goes before it, so the insert stays inside the cell. Otherwise, the
			/// paragraph of the bookmark end is captured before InsertContent moves nodes. It can
			/// then be dropped if it ends up blank in front of a table.
			/// </summary>
			public void InsertContentAtBookmark()
			{
				var bookmark = this.targetDocument.GetBookmarkIn(this.insertionBookmark);
				if (bookmark.AreStartAndEndInSameCell())
				{
					var bookmarkEndParagraph = this.MoveBookmarkEndToNewParagraph(bookmark);
					this.InsertContentOfBodyOfFirstSectionOfContentDocumentBeforeBookmarkEndParagraph(bookmarkEndParagraph);
				}
				else
				{
					var originalBookmarkEndParagraph = this.GetParagraphOfBookmarkEnd(this.insertionBookmark);

					this.InsertContent();
					this.MergeBookmarkStartIntoFirstTableIfRequired();

					if (originalBookmarkEndParagraph != null)
					{
						RemoveIfTargetDocumentContainedTableAndInsertedContentContainsTable(originalBookmarkEndParagraph);
					}

					// For InNextParagraph, the first paragraph after the bookmark start is folded
					// into the node that follows it and then removed.
					if (this.insertionMethod == InsertionMethod.InNextParagraph)
					{
						MergeIntoNextParagraph(this.GetParagraphNextToBookmarkStart(bookmark));
					}
				}
			}

			/// <summary>
			/// Like InsertContentAtBookmark, but it also handles a start and end in different table
			/// cells and never applies InNextParagraph.
			/// </summary>
			public void InsertContentAtBookmarkForSmartTemplateUpdater()
			{
				var bookmark = this.targetDocument.GetBookmarkIn(this.insertionBookmark);

				if (bookmark.AreStartAndEndInSameCell())
				{
					var bookmarkEndParagraph = this.MoveBookmarkEndToNewParagraph(bookmark);
					this.InsertContentOfBodyOfFirstSectionOfContentDocumentBeforeBookmarkEndParagraph(bookmarkEndParagraph);
				}
				else if (bookmark.AreStartAndEndInTableCellButNotSameCell())
				{
					// The type tests are exact comparisons. A node of any other type holding the
					// start matches no branch, and nothing is inserted.
					var parentOfBookmarkStart = bookmark.BookmarkStart.ParentNode;

					if (parentOfBookmarkStart.GetType() == typeof(Paragraph))
					{
						var bookmarkStartParagraph = this.MoveBookmarkStartToNewParagraph(bookmark);
						this.InsertContentOfBodyOfFirstSectionOfContentDocumentAfterBookmarkStartParagraph(bookmarkStartParagraph);
						this.targetDocument.ApplyStyleToContentBookmark(this.contentDocument);
					}
					else if (parentOfBookmarkStart.GetType() == typeof(Cell))
					{
						var paragraphNextToBookmarkStart = this.GetParagraphNextToBookmarkStart(bookmark);
						this.InsertContentOfBodyOfFirstSectionOfContentDocumentAfterBookmarkStartNode(paragraphNextToBookmarkStart);
						this.targetDocument.ApplyStyleToContentBookmark(this.contentDocument);
					}
					else if (parentOfBookmarkStart.GetType() == typeof(Table))
					{
						var originalBookmarkEndParagraph = this.GetParagraphOfBookmarkEnd(this.insertionBookmark);

						this.InsertContent();
						this.MergeBookmarkStartIntoFirstTableIfRequired();

						if (originalBookmarkEndParagraph != null)
						{
							RemoveIfTargetDocumentContainedTableAndInsertedContentContainsTable(originalBookmarkEndParagraph);
						}
					}
				}
				else
				{
					var originalBookmarkEndParagraph = this.GetParagraphOfBookmarkEnd(this.insertionBookmark);

					this.InsertContent();
					this.MergeBookmarkStartIntoFirstTableIfRequired();

					if (originalBookmarkEndParagraph != null)
					{
						RemoveIfTargetDocumentContainedTableAndInsertedContentContainsTable(originalBookmarkEndParagraph);
					}
				}
			}

			/// <summary>
			/// Places every content section, in order, right after the section holding the bookmark
			/// end. It then moves the text after the bookmark end behind the new content and merges
			/// the first imported section into the bookmark-end paragraph.
			/// </summary>
			private void InsertContent()
			{
				var bookmark = this.targetDocument.GetBookmarkIn(this.insertionBookmark);

				var firstSectionContainingBookmark = (Section)bookmark.BookmarkEnd.GetAncestor(NodeType.Section);
				// Sections go before the original next sibling. With target sections S and T and
				// content sections A and B, the order becomes S, A, B, T. A null sibling appends
				// them at the end.
				var followingSection = (Section)firstSectionContainingBookmark.NextSibling;
				var parentOfSection = firstSectionContainingBookmark.ParentNode;

				var sectionsOfContentDocument = this.contentDocument.Sections.Cast<Section>().ToList();

				Section lastInsertedSection = null;

				foreach (var sectionOfContentDocument in sectionsOfContentDocument)
				{
					var importedSectionOfContent = (Section)this.targetDocument.ImportNode(sectionOfContentDocument, true);
					parentOfSection.InsertBefore(importedSectionOfContent, followingSection);
					lastInsertedSection = importedSectionOfContent;
				}

				// The content document must have at least one section here, since
				// lastInsertedSection is dereferenced directly.
				var lastNodeOfLastInsertedSection = lastInsertedSection.Body.LastChild;
				var lastNodeOfLastInsertedSectionAsInterface = lastNodeOfLastInsertedSection as CompositeNode;
				var paragraphContainingBookmarkEnd = bookmark.BookmarkEnd.ParentNode as Paragraph;
				var contentDocumentContainsMultipleSections = this.contentDocument.Sections.Count > 1;

				// If the last body node of the last imported section is composite, trailing target
				// text is moved into it. Otherwise a new empty paragraph is added after it to
				// receive that text.
				if (lastNodeOfLastInsertedSectionAsInterface != null)
				{
					// Only with more than one content section is the rest after the bookmark end
					// handed to MoveElementsAfter. This starts from its paragraph, or from the
					// bookmark end itself when that has no paragraph parent.
					if (contentDocumentContainsMultipleSections)
					{
						if (paragraphContainingBookmarkEnd != null)
						{
							paragraphContainingBookmarkEnd.MoveElementsAfter(lastNodeOfLastInsertedSectionAsInterface);
						}
						else
						{
							bookmark.BookmarkEnd.MoveElementsAfter(lastNodeOfLastInsertedSectionAsInterface);
						}
					}

					if (paragraphContainingBookmarkEnd != null)
					{
						// Carries the bookmark end and what follows it in its paragraph into the
						// last imported node, so the bookmark closes after the inserted content.
						paragraphContainingBookmarkEnd.MoveChildElementsIncludingAfter(bookmark.BookmarkEnd, lastNodeOfLastInsertedSectionAsInterface);
					}
				}
				else
				{
					if (contentDocumentContainsMultipleSections)
					{
						if (paragraphContainingBookmarkEnd != null)
						{
							paragraphContainingBookmarkEnd.MoveElementsAfter(lastNodeOfLastInsertedSection);
						}
						else
						{
							bookmark.BookmarkEnd.MoveElementsAfter(lastNodeOfLastInsertedSection);
						}
					}

					if (paragraphContainingBookmarkEnd != null)
					{
						var paragraph = new Paragraph(this.targetDocument);
						lastNodeOfLastInsertedSection.ParentNode.InsertAfter(paragraph, lastNodeOfLastInsertedSection);
						paragraphContainingBookmarkEnd.MoveChildElementsIncludingAfter(bookmark.BookmarkEnd, paragraph);
					}
				}

				// After the loop, the original section's next sibling is the first imported
				// section, which is the only one when the content has a single section.
				var followingSectionOfInsertedSection = (Section)firstSectionContainingBookmark.NextSibling;
				var bodyOfRemainingSection = followingSectionOfInsertedSection.Body;

				if (paragraphContainingBookmarkEnd != null)
				{
					// The body's children are listed before they move, so the style and font steps
					// below act on exactly the inserted nodes.
					var oldChildNodesOfParagraph = bodyOfRemainingSection.ChildNodes.ToList();
					// The flag is true for any InsertionFormatting other than WordDefault. The
					// same test is passed to the style and font steps.
					paragraphContainingBookmarkEnd.InsertChildrenOfSource(bodyOfRemainingSection, this.insertionFormatting != InsertionFormatting.WordDefault);
					// The emptied section is removed. With S, A, B, T, the result is S (now
					// holding A's content), B, T.
					followingSectionOfInsertedSection.Remove();
					// The bookmark-end paragraph now starts with the inserted content and is
					// folded into the node that follows it.
					MergeIntoNextParagraph(paragraphContainingBookmarkEnd);
					oldChildNodesOfParagraph.ApplyFormatAndStyleOf(paragraphContainingBookmarkEnd, bookmark, this.insertionFormatting != InsertionFormatting.WordDefault, this.isCalledFromSmartTemplateUpdater);
					// The font step uses the target style looked up by the bookmark's name.
					oldChildNodesOfParagraph.ApplyFont(bookmark, this.targetDocument.Styles[this.insertionBookmark], this.insertionFormatting != InsertionFormatting.WordDefault);
				}
				else
				{
					// When the bookmark end has no paragraph parent, the paragraph just before it
					// receives the content. One is created if the previous sibling is not a
					// paragraph, and it is removed again below if it stays empty.
					if (!(bookmark.BookmarkEnd.PreviousSibling is Paragraph))
					{
						bookmark.BookmarkEnd.ParentNode.InsertBefore(new Paragraph(this.targetDocument), bookmark.BookmarkEnd);
					}

					bookmark.BookmarkEnd.PreviousSibling.InsertChildrenOfSource(bodyOfRemainingSection, this.insertionFormatting != InsertionFormatting.WordDefault);
					followingSectionOfInsertedSection.Remove();
					RemoveBlankParagraph((Paragraph)bookmark.BookmarkEnd.PreviousSibling);
				}
			}

			/// <summary>
			/// Used when the caller has split the bookmark start into its own paragraph. Only
			/// direct Paragraph children of the first content section are imported; tables are
			/// skipped. Example: P, Q becomes P, X, Y, Q. Merging Y into Q, then P into X, gives
			/// P+X, Y+Q, so the content flows inline on both sides.
			/// </summary>
			private void InsertContentOfBodyOfFirstSectionOfContentDocumentAfterBookmarkStartParagraph(Paragraph bookmarkStartParagraph)
			{
				var lastInsertedParagraph = bookmarkStartParagraph;

				foreach (var contentParagraph in this.contentDocument.Sections.Cast<Section>().First().Body.OfType<Paragraph>())
				{
					var importedContentParagraph = (Paragraph)this.targetDocument.ImportNode(contentParagraph, isImportChildren: true);
					bookmarkStartParagraph.ParentNode.InsertAfter(importedContentParagraph, lastInsertedParagraph);
					lastInsertedParagraph = importedContentParagraph;
				}

				MergeIntoNextParagraph(lastInsertedParagraph);

				MergeIntoNextParagraph(bookmarkStartParagraph);
			}

			/// <summary>
			/// Used when the bookmark start sits directly in a cell. Content paragraphs go after
			/// the first paragraph following the start, and that paragraph is then merged into the
			/// first of them.
			/// </summary>
			private void InsertContentOfBodyOfFirstSectionOfContentDocumentAfterBookmarkStartNode(Paragraph paragraphNextToBookmarkStart)
			{
				var lastInsertedParagraph = paragraphNextToBookmarkStart;

				foreach (var contentParagraph in this.contentDocument.Sections.Cast<Section>().First().Body.OfType<Paragraph>())
				{
					var importedContentParagraph = (Paragraph)this.targetDocument.ImportNode(contentParagraph, isImportChildren: true);
					paragraphNextToBookmarkStart.ParentNode.InsertAfter(importedContentParagraph, lastInsertedParagraph);
					lastInsertedParagraph = importedContentParagraph;
				}

				MergeIntoNextParagraph(paragraphNextToBookmarkStart);
			}

			/// <summary>
			/// For a bookmark inside one cell: A, E becomes A, X, Y, E. E is merged back into Y and
			/// A forward into X, giving A+X, Y+E.
			/// </summary>
			private void InsertContentOfBodyOfFirstSectionOfContentDocumentBeforeBookmarkEndParagraph(Paragraph bookmarkEndParagraph)
			{
				// The cast relies on MoveBookmarkEndToNewParagraph having put the original
				// paragraph directly before this one.
				var paragraphBeforeInsertedContent = (Paragraph)bookmarkEndParagraph.PreviousSibling;

				foreach (var contentParagraph in this.contentDocument.Sections.Cast<Section>().First().Body.OfType<Paragraph>())
				{
					var importedContentParagraph = (Paragraph)this.targetDocument.ImportNode(contentParagraph, isImportChildren: true);
					bookmarkEndParagraph.ParentNode.InsertBefore(importedContentParagraph, bookmarkEndParagraph);
				}

				MergeIntoPreviousParagraph(bookmarkEndParagraph);

				MergeIntoNextParagraph(paragraphBeforeInsertedContent);
			}

			/// <summary>
			/// When the bookmark start is left in a paragraph with no runs, as its last child, and
			/// that paragraph is directly followed by a table, the start moves into the table's
			/// first cell and the paragraph is removed.
			/// </summary>
			private void MergeBookmarkStartIntoFirstTableIfRequired()
			{
				// Reads the bookmark through Range.Bookmarks directly, unlike the other steps.
				var bookmarkStart = this.targetDocument.Range.Bookmarks[this.insertionBookmark].BookmarkStart;

				var parentOfBookmarkStart = bookmarkStart.ParentNode;
				if (parentOfBookmarkStart.GetType() != typeof(Paragraph))
				{
					return;
				}

				if (ParagraphOnlyContainsBookmarkStart((Paragraph)parentOfBookmarkStart, bookmarkStart))
				{
					var table = parentOfBookmarkStart.NextSibling as Table;
					if (table != null)
					{
						MoveBookmarkStartToFirstTableCell(bookmarkStart, table);
						parentOfBookmarkStart.Remove();
					}
				}
			}

			/// <summary>
			/// Prepends the paragraph's children into the next composite node and removes the
			/// paragraph. It does nothing for null, when there is no next node, or when the next
			/// node is a table, so tables are never merged into. A BookmarkStart right after the
			/// paragraph becomes the point the search starts from.
			/// </summary>
			private static void MergeIntoNextParagraph(Paragraph paragraph)
			{
				if (paragraph == null)
				{
					return;
				}

				CompositeNode nextNodeOfParagraph;

				if (paragraph.NextSibling is BookmarkStart)
				{
					var nodeAfterBookmarkStart = paragraph.NextSibling;
					nextNodeOfParagraph = nodeAfterBookmarkStart.GetNextNodeAs<CompositeNode>();
				}
				else
				{
					nextNodeOfParagraph = paragraph.GetNextNodeAs<CompositeNode>();
				}

				if (nextNodeOfParagraph == null || nextNodeOfParagraph is Table)
				{
					return;
				}

				nextNodeOfParagraph.PrependChildrenOfSourceAndRemoveSource(paragraph);
			}

			/// <summary>
			/// The mirror of MergeIntoNextParagraph: the children are appended to the previous
			/// composite node. Null input, no previous node, or a table stop it.
			/// </summary>
			private static void MergeIntoPreviousParagraph(Paragraph paragraph)
			{
				if (paragraph == null)
				{
					return;
				}

				var previousNodeOfParagraph = paragraph.GetPreviousNodeAs<CompositeNode>();
				if (previousNodeOfParagraph == null || previousNodeOfParagraph is Table)
				{
					return;
				}

				previousNodeOfParagraph.AppendChildrenOfSourceAndRemoveSource(paragraph);
			}

			/// <summary>
			/// Puts the start before any existing content of the first cell's first paragraph. An
			/// empty paragraph has no first child to insert before, so the start is appended
			/// instead.
			/// </summary>
			private static void MoveBookmarkStartToFirstTableCell(BookmarkStart bookmarkStart, Table table)
			{
				var paragraph = table.FirstRow.FirstCell.FirstParagraph;
				if (!paragraph.HasChildNodes)
				{
					paragraph.AppendChild(bookmarkStart);
					return;
				}

				paragraph.InsertBefore(bookmarkStart, paragraph.FirstChild);
			}

			/// <summary>
			/// Other non-run nodes before the start still pass, since only runs and the last child
			/// are checked.
			/// </summary>
			private static bool ParagraphOnlyContainsBookmarkStart(Paragraph paragraphOfBookmarkStart, BookmarkStart bookmarkStart)
			{
				return paragraphOfBookmarkStart.LastChild == bookmarkStart && paragraphOfBookmarkStart.Runs.Count == 0;
			}

			/// <summary>
			/// Moves the bookmark end and every later child into a new paragraph placed after the
			/// original, copying its style. Walking from the end and prepending keeps order.
			/// Example: [Run a, BookmarkEnd, Run b] leaves [Run a] and creates [BookmarkEnd, Run
			/// b].
			/// </summary>
			private Paragraph MoveBookmarkEndToNewParagraph(Bookmark bookmark)
			{
				var paragraph = (Paragraph)bookmark.BookmarkEnd.ParentNode;
				var index = paragraph.IndexOf(this.targetDocument.GetBookmarkIn(this.insertionBookmark).BookmarkEnd);
				var newParagraph = new Paragraph(this.targetDocument);

				for (var i = paragraph.ChildNodes.Count - 1; i >= index; i--)
				{
					var node = paragraph.ChildNodes[i];
					paragraph.RemoveChild(node);
					newParagraph.PrependChild(node);
				}

				newParagraph.ParagraphFormat.Style = paragraph.ParagraphFormat.Style;

				paragraph.ParentNode.InsertAfter(newParagraph, paragraph);

				return newParagraph;
			}

			/// <summary>
			/// Same split as MoveBookmarkEndToNewParagraph, at the bookmark start, but the
			/// paragraph style is not copied.
			/// </summary>
			private Paragraph MoveBookmarkStartToNewParagraph(Bookmark bookmark)
			{
				var paragraph = (Paragraph)bookmark.BookmarkStart.ParentNode;
				var index = paragraph.IndexOf(this.targetDocument.GetBookmarkIn(this.insertionBookmark).BookmarkStart);
				var newParagraph = new Paragraph(this.targetDocument);

				for (var i = paragraph.ChildNodes.Count - 1; i >= index; i--)
				{
					var node = paragraph.ChildNodes[i];
					paragraph.RemoveChild(node);
					newParagraph.PrependChild(node);
				}

				paragraph.ParentNode.InsertAfter(newParagraph, paragraph);

				return newParagraph;
			}

			/// <summary>
			/// Scans only the siblings after the start, not their descendants. Returns null when
			/// none has the exact type Paragraph.
			/// </summary>
			private Paragraph GetParagraphNextToBookmarkStart(Bookmark bookmark)
			{
				for (Node currentNode = bookmark.BookmarkStart.NextSibling; currentNode != null; currentNode = currentNode.NextSibling)
				{
					if (currentNode.GetType() == typeof(Paragraph))
					{
						return (Paragraph)currentNode;
					}
				}

				return null;
			}

			/// <summary>
			/// Returns null when the bookmark end's parent is not a paragraph; callers check for
			/// this.
			/// </summary>
			private Paragraph GetParagraphOfBookmarkEnd(string bookmarkName)
			{
				return this.targetDocument.GetBookmarkIn(bookmarkName).BookmarkEnd.ParentNode as Paragraph;
			}

			/// <summary>
			/// Drops the captured paragraph only when it has no runs and a table directly follows
			/// it, so that no blank line is left before inserted table content.
			/// </summary>
			private static void RemoveIfTargetDocumentContainedTableAndInsertedContentContainsTable(Paragraph originalBookmarkEndParagraph)
			{
				if (originalBookmarkEndParagraph.Runs.Count == 0 && originalBookmarkEndParagraph.NextSibling is Table)
				{
					originalBookmarkEndParagraph.Remove();
				}
			}

			/// <summary>
			/// Only a paragraph with no child nodes at all is removed, so one still holding a
			/// bookmark node stays.
			/// </summary>
			private static void RemoveBlankParagraph(Paragraph paragraph)
			{
				// Removes the empty paragraph that insertion can leave behind.
				if (paragraph.ChildNodes.Count == 0)
				{
					paragraph.Remove();
				}
			}
		}
	}
}
