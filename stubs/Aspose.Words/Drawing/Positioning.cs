// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Drawing
{
    public enum WrapType
    {
        Inline,
        None,
        Square,
        TopBottom,
    }

    public enum RelativeHorizontalPosition
    {
        Margin,
        Page,
        Column,
        Character,
        LeftMargin,
        RightMargin,
        InsideMargin,
        OutsideMargin,
    }

    public enum RelativeVerticalPosition
    {
        Margin,
        Page,
        Paragraph,
        Line,
        TopMargin,
        BottomMargin,
        InsideMargin,
        OutsideMargin,
    }

    public enum HorizontalAlignment
    {
        Default,
        Left,
        Right,
    }

    public enum VerticalAlignment
    {
        Default,
        Top,
        Bottom,
    }
}
