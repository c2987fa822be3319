namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
  public interface IBookmarkNameGenerator
  {
    /// <summary>
    /// Each call yields a new bookmark name.
    /// </summary>
    string New();
  }
}
