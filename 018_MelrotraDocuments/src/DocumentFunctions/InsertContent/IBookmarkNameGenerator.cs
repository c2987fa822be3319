namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    /// <summary>
    /// Supplies unique names for bookmarks, and for the styles named after them.
    /// </summary>
    public interface IBookmarkNameGenerator
    {
        string New();
    }
}
