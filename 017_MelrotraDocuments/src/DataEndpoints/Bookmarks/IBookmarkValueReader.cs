/*
 * Returns the string value of the bookmark with the given name.
 */
namespace Melrotra.Documents.DataEndpoints.Bookmarks
{
    public interface IBookmarkValueReader
    {
        string ReadBookmarkValue(string bookmarkName);
    }
}
