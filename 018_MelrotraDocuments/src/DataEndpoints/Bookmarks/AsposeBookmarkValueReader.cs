/*
 * Reads a bookmark's text from the container-held Aspose document, or returns an empty string when
 * no bookmark has the given name. Callers cannot tell an absent bookmark from an empty one.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks;

using Aspose.Words;

public class AsposeBookmarkValueReader : IBookmarkValueReader
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly Logging.ILogger logger;

	public AsposeBookmarkValueReader(RuntimeContainerDependency<Document> document, Logging.ILogger logger)
	{
		this.document = document;
		this.logger = logger;
	}

	public string ReadBookmarkValue(string bookmarkName)
	{
		var documentBookmark = GetBookmarkIn(this.document.Value, bookmarkName);
		if (documentBookmark is null)
		{
			return string.Empty;
		}

		// The raw bookmark text is passed through GetRangeBookmarkText before it is returned.
		return documentBookmark.Text.GetRangeBookmarkText();
	}

	private static Aspose.Words.Bookmark? GetBookmarkIn(CompositeNode node, string bookmarkName) => node.Range.Bookmarks[bookmarkName];
}
