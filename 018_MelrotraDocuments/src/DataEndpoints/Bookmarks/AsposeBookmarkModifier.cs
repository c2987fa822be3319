/*
 * Writes a computed value into a named bookmark of the Aspose document held by the container
 * dependency, and publishes an Ok or Warning processing event for the statement. Update finds the
 * bookmark and asks the caller's callback for a value, passing the page setup of the section that
 * holds the bookmark start. If the callback reports no evaluation, Update stops without writing. A
 * bookmark that starts in a table cell and whose end has a different grandparent node is emptied
 * by the nested helper and then rewritten through a DocumentBuilder. Any other bookmark has its
 * Text replaced directly.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;

using System;
using System.Linq;

using Aspose.Words;

using Melrotra.Documents.Reporting;
using Melrotra.Documents.SectionFormats;

using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;

public class AsposeBookmarkModifier : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly AsposeSectionFormatReader asposeSectionFormatReader;
	private readonly Logging.ILogger logger;
	private readonly StatementMetadata statementMetadata;

	public AsposeBookmarkModifier(
		RuntimeContainerDependency<Document> document,
		AsposeSectionFormatReader asposeSectionFormatReader,
		Logging.ILogger logger,
		StatementMetadata statementMetadata)
	{
		this.document = document;
		this.asposeSectionFormatReader = asposeSectionFormatReader;
		this.logger = logger;
		this.statementMetadata = statementMetadata;
	}

	/// <summary>
	/// Published on the shared statement-processing topic. The empty delegate keeps Invoke working
	/// when nothing has subscribed.
	/// </summary>
	[EventPublication("topic://StatementProcessingEventOccurred")]
	public event EventHandler<StatementProcessingEventArgs> BookmarkUpdated = delegate { };

	public void Update(NameDataEndpointIdentifier identifier, Func<SectionFormat, Mappings.EvaluationResult> valueCallback)
	{
		var bookmarkName = identifier.Name;
		// A missing bookmark is logged and reported as a Warning, and the callback is never
		// invoked.
		if (this.BookmarkMissingInDocument(bookmarkName))
		{
			logger.LogBookmarkDoesNotExistWhileUpdatingBookmarkText(bookmarkName);
			this.RaiseEvent(DataEndpointProcessingEvent<Bookmark, NameDataEndpointIdentifier>.CreateWarning(identifier));
			return;
		}

		// This second lookup cannot be null after the check above, which is why the null-forgiving
		// operator is used.
		var documentBookmark = GetBookmarkIn(this.document.Value, bookmarkName)!;
		var valueResult = valueCallback.Invoke(this.GetSectionFormatOfBookmarkStart(documentBookmark));
		// An unevaluated result ends the update with no text change and no event.
		if (valueResult.Evaluated is false)
		{
			return;
		}

		var textWithReplacedDocumentFunction = valueResult.Value;
		if (IsBookmarkContainingTableCell(documentBookmark))
		{
			UpdateBookmarkEnclosingTableCellWithText(bookmarkName, textWithReplacedDocumentFunction, documentBookmark);
		}
		else
		{
			documentBookmark.Text = textWithReplacedDocumentFunction;
		}

		this.RaiseEvent(DataEndpointProcessingEvent<Bookmark, NameDataEndpointIdentifier>.CreateOk(identifier));
	}

	private SectionFormat GetSectionFormatOfBookmarkStart(Aspose.Words.Bookmark documentBookmark)
	{
		var section = (Section)documentBookmark.BookmarkStart.GetAncestor(NodeType.Section);
		return this.asposeSectionFormatReader.Read(section.PageSetup);
	}

	/// <summary>
	/// True only when the start lies in a cell, either directly or inside one of its paragraphs,
	/// and the start and end parents have different parents, for example a bookmark spanning two
	/// cells.
	/// </summary>
	private static bool IsBookmarkContainingTableCell(Aspose.Words.Bookmark documentBookmark) => BookmarkInTableCellModifier.IsBookmarkStartInCell(documentBookmark) && BookmarkInTableCellModifier.IsBookmarkEndInDifferentElementAsBookmarkStart(documentBookmark);

	private static Aspose.Words.Bookmark? GetBookmarkIn(CompositeNode node, string bookmarkName) => node.Range.Bookmarks[bookmarkName];

	/// <summary>
	/// The order matters. The bookmark's own text is cleared first, then the leftover runs and the
	/// trailing nodes in the cell are removed, then the end is pulled to the front of its
	/// paragraph. Only after that does the builder write the value at the bookmark.
	/// </summary>
	private void UpdateBookmarkEnclosingTableCellWithText(string bookmarkName, string textWithReplacedDocumentFunction, Aspose.Words.Bookmark documentBookmark)
	{
		documentBookmark.Text = string.Empty;
		BookmarkInTableCellModifier.RemoveCellContentsAfterBookmarkStart(documentBookmark);
		BookmarkInTableCellModifier.MoveBookmarkEndToFirstPositionOfContainingParagraph(documentBookmark);
		BookmarkInTableCellModifier.UpdateBookmarkContainingCellWithText(bookmarkName, textWithReplacedDocumentFunction, this.document.Value);
	}

	private bool BookmarkMissingInDocument(string bookmarkName) => GetBookmarkIn(this.document.Value, bookmarkName) is null;

	private void RaiseEvent(IStatementProcessingEvent statementProcessingEvent) => BookmarkUpdated.Invoke(null!, new StatementProcessingEventArgs(statementMetadata, statementProcessingEvent));

	private static class BookmarkInTableCellModifier
	{
		public static void MoveBookmarkEndToFirstPositionOfContainingParagraph(Aspose.Words.Bookmark documentBookmark)
		{
			var paragraphContainingBookmarkEnd = documentBookmark.BookmarkEnd.ParentNode;
			// PrependChild relocates the existing end node, so the move is skipped when the end is
			// already the first child.
			if (paragraphContainingBookmarkEnd.FirstChild != documentBookmark.BookmarkEnd)
			{
				paragraphContainingBookmarkEnd.PrependChild(documentBookmark.BookmarkEnd);
			}
		}

		public static void RemoveCellContentsAfterBookmarkStart(Aspose.Words.Bookmark documentBookmark)
		{
			RemoveParagraphContentsAfterBookmarkStart(documentBookmark);
			RemoveCellContentsAfterParagraphOfBookmarkStart(documentBookmark);
		}

		public static bool IsBookmarkStartInCell(Aspose.Words.Bookmark documentBookmark) => documentBookmark.BookmarkStart.ParentNode.NodeType is NodeType.Cell ||
				documentBookmark.BookmarkStart.ParentNode.ParentNode.NodeType is NodeType.Cell;

		public static bool IsBookmarkEndInDifferentElementAsBookmarkStart(Aspose.Words.Bookmark documentBookmark) => documentBookmark.BookmarkStart.ParentNode.ParentNode != documentBookmark.BookmarkEnd.ParentNode.ParentNode;

		public static void UpdateBookmarkContainingCellWithText(string bookmarkName, string text, Document asposeDocument)
		{
			var documentBuilder = new DocumentBuilder(asposeDocument);
			documentBuilder.MoveToBookmark(bookmarkName);
			documentBuilder.Write(text);
		}

		private static void RemoveCellContentsAfterParagraphOfBookmarkStart(Aspose.Words.Bookmark documentBookmark)
		{
			documentBookmark.BookmarkStart.ParentNode.ParentNode.RemoveElementsAfter(reference: documentBookmark.BookmarkStart.ParentNode);
		}

		private static void RemoveParagraphContentsAfterBookmarkStart(Aspose.Words.Bookmark documentBookmark)
		{
			// SkipWhile drops the children up to and including the start. For example, [Run A,
			// Start, Run B, End, Run C] leaves [Run B, End, Run C], and only Run B and Run C are
			// then removed. ToList takes a snapshot first, so removing nodes does not disturb the
			// enumeration.
			var contentsAfterBookmarkStart = documentBookmark.BookmarkStart.ParentNode.ChildNodes.Cast<Node>().SkipWhile(child => child.PreviousSibling != documentBookmark.BookmarkStart).ToList();
			var runsAfterBookmarkStart = contentsAfterBookmarkStart.OfType<Run>();
			foreach (var run in runsAfterBookmarkStart)
			{
				run.Remove();
			}
		}
	}
}
