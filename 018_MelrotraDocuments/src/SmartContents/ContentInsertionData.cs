/*
 * Holds the insertion options: formatting and method are enums, while position is a set of int
 * constants. Formatting starts at 1, so its default value 0 has no name, whereas method's default
 * value 0 is Append.
 */
namespace Melrotra.Documents.SmartContents
{
  public enum InsertionFormatting
  {
    WithoutFormatting = 1,
    MatchDestinationFormatting = 2,
    WordDefault = 3
  }

  public enum InsertionMethod
  {
    Append = 0,
    Replace = 1,
    InNextParagraph = 2
  }

  public static class InsertionPosition
  {
    public const int DocumentStart = 0;

    public const int DocumentEnd = 1;

    public const int Bookmark = 2;
  }
}
