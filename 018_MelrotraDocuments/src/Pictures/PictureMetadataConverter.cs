using Aspose.Words.Drawing;

namespace Melrotra.Documents.Pictures
{
    public static class PictureMetadataConverter
    {
        public static RelativeVerticalPosition ConvertToAsposeVerticalPosition(string verticalAlignmentTo)
        {
            switch (verticalAlignmentTo)
            {
                case "Top":
                    return RelativeVerticalPosition.TopMargin;
                case "Bottom":
                    return RelativeVerticalPosition.BottomMargin;
                case "Inside":
                    return RelativeVerticalPosition.InsideMargin;
                case "Line":
                    return RelativeVerticalPosition.Line;
                case "Margin":
                    return RelativeVerticalPosition.Margin;
                case "Outside":
                    return RelativeVerticalPosition.OutsideMargin;
                case "Page":
                    return RelativeVerticalPosition.Page;
                case "Paragraph":
                    return RelativeVerticalPosition.Paragraph;
                default:
                    return RelativeVerticalPosition.Page;
            }
        }

        public static RelativeHorizontalPosition ConvertToAsposeHorizontalPosition(string horizontalRelativeTo)
        {
            switch (horizontalRelativeTo)
            {
                case "Character":
                    return RelativeHorizontalPosition.Character;
                case "Column":
                    return RelativeHorizontalPosition.Column;
                case "Inside":
                    return RelativeHorizontalPosition.InsideMargin;
                case "Left":
                    return RelativeHorizontalPosition.LeftMargin;
                case "Margin":
                    return RelativeHorizontalPosition.Margin;
                case "Outside":
                    return RelativeHorizontalPosition.OutsideMargin;
                case "Page":
                    return RelativeHorizontalPosition.Page;
                case "Right":
                    return RelativeHorizontalPosition.RightMargin;
                default:
                    return RelativeHorizontalPosition.Page;
            }
        }

        public static HorizontalAlignment ConvertToAsposeHorizontalAlignment(string horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case "Left":
                    return HorizontalAlignment.Left;
                case "Right":
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Default;
            }
        }

        public static VerticalAlignment ConvertToAsposeVerticalAlignment(string verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case "Top":
                    return VerticalAlignment.Top;
                case "Bottom":
                    return VerticalAlignment.Bottom;
                default:
                    return VerticalAlignment.Default;
            }
        }
    }
}
