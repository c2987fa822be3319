/*
 * Evaluates a bookmark function. Its first argument is evaluated to get a bookmark name, and the
 * injected reader turns that name into the value that is returned.
 */
using System.Linq;
using Melrotra.Documents.DataEndpoints.Bookmarks;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Bookmark
{
    public class BookmarkEvaluable : Function, IEvaluable
    {
        private const int IndexOfBookmarkNameArgument = 0;

        private readonly IBookmarkValueReader bookmarkValueReader;

        public BookmarkEvaluable(IBookmarkValueReader bookmarkValueReader)
        {
            this.bookmarkValueReader = bookmarkValueReader;
        }

        public string Evaluate()
        {
            string bookmarkName = EvaluateBookmarkNameOfValue();

            return bookmarkValueReader.ReadBookmarkValue(bookmarkName);
        }

        private string EvaluateBookmarkNameOfValue()
        {
            // The argument is taken by position, and ElementAt throws if there are no arguments,
            // so the function must have been built with at least one.
            return Arguments.ElementAt(IndexOfBookmarkNameArgument)
                            .Evaluate();
        }
    }
}
