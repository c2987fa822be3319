/*
 * Source of new bookmark names, one for each call to New.
 */
namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public interface IBookmarkNameGenerator
    {
        string New();
    }
}
