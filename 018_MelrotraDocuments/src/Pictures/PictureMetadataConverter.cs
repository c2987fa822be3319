/*
 * Maps configuration strings for anchoring frames and alignments to the word-processing library's
 * drawing enums. Matching is exact and case-sensitive. Unknown text and null both fall to the
 * default branch, which gives Page for the two frame mappings and Default for the two alignment
 * mappings, so bad configuration never throws here.
 */
using Aspose.Words.Drawing;

namespace Melrotra.Documents.Pictures
{
    public static class PictureMetadataConverter
    {
        /// <summary>
        /// Although the parameter is named for alignment, PictureInserter passes the vertical
        /// relative-to value here. "Top" and "Bottom" select the top and bottom margins, not the
        /// page edges. Lower-case "top" is not matched and gives Page.
        /// </summary>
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

        /// <summary>
        /// "Left" and "Right" select the left and right margins; "Inside" and "Outside" select the
        /// inside and outside margins.
        /// </summary>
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

        /// <summary>
        /// Only Left and Right are recognized; anything else, such as "Center", gives the library's
        /// Default alignment.
        /// </summary>
        public static Aspose.Words.Drawing.HorizontalAlignment ConvertToAsposeHorizontalAlignment(string horizontalAlignment)
        {
            switch (horizontalAlignment)
            {
                case "Left":
                    return Aspose.Words.Drawing.HorizontalAlignment.Left;
                case "Right":
                    return Aspose.Words.Drawing.HorizontalAlignment.Right;
                default:
                    return Aspose.Words.Drawing.HorizontalAlignment.Default;
            }
        }

        /// <summary>
        /// Only Top and Bottom are recognized; anything else gives the library's Default alignment.
        /// </summary>
        public static Aspose.Words.Drawing.VerticalAlignment ConvertToAsposeVerticalAlignment(string verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case "Top":
                    return Aspose.Words.Drawing.VerticalAlignment.Top;
                case "Bottom":
                    return Aspose.Words.Drawing.VerticalAlignment.Bottom;
                default:
                    return Aspose.Words.Drawing.VerticalAlignment.Default;
            }
        }
    }
}
