/*
 * Groups string constants for picture placement: the horizontal and vertical alignment values, and
 * what each direction is measured relative to. Because they are const, their values are compiled
 * into calling code, so changing a value means rebuilding every assembly that uses it.
 */
namespace Melrotra.Documents.Pictures
{
  public static class HorizontalAlignment
  {
    public const string Left = "Left";

    public const string Right = "Right";
  }

  public static class HorizontalRelativeTo
  {
    public const string Margin = "Margin";

    public const string Page = "Page";

    public const string Column = "Column";

    public const string Character = "Character";

    /// <summary>
    /// This has the same text as HorizontalAlignment.Left, so the string alone does not tell which
    /// setting it belongs to; the same holds for Top and Bottom in the vertical classes.
    /// </summary>
    public const string Left = "Left";

    public const string Right = "Right";

    public const string Inside = "Inside";

    public const string Outside = "Outside";
  }

  public static class VerticalAlignment
  {
    public const string Top = "Top";

    public const string Bottom = "Bottom";
  }

  public static class VerticalRelativeTo
  {
    public const string Margin = "Margin";

    public const string Page = "Page";

    public const string Line = "Line";

    public const string Paragraph = "Paragraph";

    public const string Top = "Top";

    public const string Bottom = "Bottom";

    public const string Inside = "Inside";

    public const string Outside = "Outside";
  }
}
