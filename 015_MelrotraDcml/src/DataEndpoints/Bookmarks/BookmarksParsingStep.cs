/*
 * Reads a statement's optional Bookmarks element and stores one Bookmark on the statement for each
 * Bookmark child, built from the text of its Name and Text children. It resolves the child
 * elements through the extension helpers in the same namespace.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.DataEndpoints.Bookmarks;

namespace Melrotra.Dcml.DataEndpoints.Bookmarks
{
    public class BookmarksParsingStep : IStatementParsingStep<Instruction.IModifiableStatement>
    {
        public void Parse(XElement statementElement, Instruction.IModifiableStatement statement)
        {
            var bookmarksElement = statementElement.BookmarksElement();
            // With no Bookmarks child the statement is left untouched, and SetDataEndpoints is
            // never called.
            if (bookmarksElement == null)
            {
                return;
            }
            AddBookmarksToInstruction(statement, bookmarksElement);
        }

        private static void AddBookmarksToInstruction(Instruction.IModifiableStatement statement, XElement bookmarksElement)
        {
            var bookmarks = new List<Bookmark>();
            foreach (XElement bookmarkElement in bookmarksElement.BookmarkElements())
            {
                // A Bookmark without a Name or Text child makes .Value throw a
                // NullReferenceException. Value joins all descendant text, so
                // <Name>a<b>c</b></Name> gives "ac".
                var bookmark = new Bookmark(bookmarkElement.NameElement().Value, bookmarkElement.TextElement().Value);
                bookmarks.Add(bookmark);
            }

            // Called once with the whole list in document order. An empty Bookmarks element still
            // passes an empty list.
            statement.SetDataEndpoints(bookmarks);
        }
    }
}
