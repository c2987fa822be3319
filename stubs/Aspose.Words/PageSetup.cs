// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using Aspose.Words.Internal;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public enum Orientation
    {
        Portrait,
        Landscape,
    }

    /// <summary>
    /// Aspose.Words' PaperSize has more members, such as Executive and Tabloid; this stub knows
    /// only these six.
    /// </summary>
    public enum PaperSize
    {
        A3,
        A4,
        A5,
        Legal,
        Letter,
        Custom,
    }

    public enum SectionStart
    {
        Continuous,
        NewColumn,
        NewPage,
        EvenPage,
        OddPage,
    }

    /// <summary>Page settings of a section, read from and written to w:pgSz and w:type.</summary>
    public class PageSetup
    {
        private const double DefaultWidth = 12240;
        private const double DefaultHeight = 15840;

        // Portrait width and height in twips.
        private static readonly Dictionary<PaperSize, int[]> PaperSizes = new Dictionary<PaperSize, int[]>
        {
            { PaperSize.A3, new[] { 16838, 23811 } },
            { PaperSize.A4, new[] { 11906, 16838 } },
            { PaperSize.A5, new[] { 8391, 11906 } },
            { PaperSize.Legal, new[] { 12240, 20160 } },
            { PaperSize.Letter, new[] { 12240, 15840 } },
        };

        private readonly Section section;

        internal PageSetup(Section section)
        {
            this.section = section;
        }

        /// <summary>
        /// PageWidth and PageHeight have only getters here, while Aspose.Words lets both be set.
        /// </summary>
        public double PageWidth => Width / 20.0;

        public double PageHeight => Height / 20.0;

        /// <summary>
        /// Orientation has only a getter here; in Aspose.Words it can also be set.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                var orient = Size(false)?.Orient;
                if (orient != null && orient.HasValue)
                {
                    return orient.Value == W.PageOrientationValues.Landscape ? Orientation.Landscape : Orientation.Portrait;
                }

                return Width > Height ? Orientation.Landscape : Orientation.Portrait;
            }
        }

        public PaperSize PaperSize
        {
            get
            {
                var shortSide = Math.Min(Width, Height);
                var longSide = Math.Max(Width, Height);
                foreach (var size in PaperSizes)
                {
                    if (Math.Abs(size.Value[0] - shortSide) <= 30 && Math.Abs(size.Value[1] - longSide) <= 30)
                    {
                        return size.Key;
                    }
                }

                return PaperSize.Custom;
            }

            set
            {
                if (value == PaperSize.Custom || value == PaperSize)
                {
                    return;
                }

                var dimensions = PaperSizes[value];
                var landscape = Orientation == Orientation.Landscape;
                var pageSize = Size(true);
                pageSize.Width = (uint)(landscape ? dimensions[1] : dimensions[0]);
                pageSize.Height = (uint)(landscape ? dimensions[0] : dimensions[1]);
                pageSize.Code = null;
            }
        }

        public SectionStart SectionStart
        {
            get
            {
                var type = section.sectPr?.GetFirstChild<W.SectionType>()?.Val;
                if (type == null || !type.HasValue)
                {
                    return SectionStart.NewPage;
                }

                var v = type.Value;
                return v == W.SectionMarkValues.Continuous ? SectionStart.Continuous
                    : v == W.SectionMarkValues.NextColumn ? SectionStart.NewColumn
                    : v == W.SectionMarkValues.EvenPage ? SectionStart.EvenPage
                    : v == W.SectionMarkValues.OddPage ? SectionStart.OddPage
                    : SectionStart.NewPage;
            }

            set
            {
                var mark = value == SectionStart.Continuous ? W.SectionMarkValues.Continuous
                    : value == SectionStart.NewColumn ? W.SectionMarkValues.NextColumn
                    : value == SectionStart.EvenPage ? W.SectionMarkValues.EvenPage
                    : value == SectionStart.OddPage ? W.SectionMarkValues.OddPage
                    : W.SectionMarkValues.NextPage;
                XmlOrder.Set(Properties, new W.SectionType { Val = mark }, XmlOrder.SectionProperties);
            }
        }

        private W.SectionProperties Properties => section.sectPr ??= new W.SectionProperties();

        private double Width => (double?)Size(false)?.Width?.Value ?? DefaultWidth;

        private double Height => (double?)Size(false)?.Height?.Value ?? DefaultHeight;

        private W.PageSize Size(bool create)
        {
            var size = section.sectPr?.GetFirstChild<W.PageSize>();
            if (size == null && create)
            {
                size = XmlOrder.Set(Properties, new W.PageSize { Width = (uint)DefaultWidth, Height = (uint)DefaultHeight }, XmlOrder.SectionProperties);
            }

            return size;
        }
    }
}
