// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Aspose.Words.Internal;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using A = DocumentFormat.OpenXml.Drawing;
    using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
    using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// A drawing in a paragraph (w:drawing, or VML w:pict/w:object). Sizes are points
    /// (EMU / 12700). Floating settings given while the shape is inline are kept and applied when
    /// WrapType makes it floating.
    /// </summary>
    public abstract class ShapeBase : Node
    {
        private const double EmuPerPoint = 12700.0;
        private static readonly DW.HorizontalRelativePositionValues[] HorizontalValues =
        {
            DW.HorizontalRelativePositionValues.Margin, DW.HorizontalRelativePositionValues.Page, DW.HorizontalRelativePositionValues.Column,
            DW.HorizontalRelativePositionValues.Character, DW.HorizontalRelativePositionValues.LeftMargin, DW.HorizontalRelativePositionValues.RightMargin,
            DW.HorizontalRelativePositionValues.InsideMargin, DW.HorizontalRelativePositionValues.OutsideMargin,
        };

        private static readonly DW.VerticalRelativePositionValues[] VerticalValues =
        {
            DW.VerticalRelativePositionValues.Margin, DW.VerticalRelativePositionValues.Page, DW.VerticalRelativePositionValues.Paragraph,
            DW.VerticalRelativePositionValues.Line, DW.VerticalRelativePositionValues.TopMargin, DW.VerticalRelativePositionValues.BottomMargin,
            DW.VerticalRelativePositionValues.InsideMargin, DW.VerticalRelativePositionValues.OutsideMargin,
        };

        internal OpenXmlElement element;
        internal W.RunProperties rPr;
        private bool? pendingBehindText;
        private bool? pendingAnchorLocked;
        private double? pendingLeft;
        private double? pendingTop;
        private RelativeHorizontalPosition? pendingHorizontal;
        private RelativeVerticalPosition? pendingVertical;

        internal ShapeBase(DocumentBase doc, OpenXmlElement element)
            : base(doc)
        {
            this.element = element;
        }

        public string Name
        {
            get => DocProperties?.Name?.Value ?? VmlShape?.Id?.Value ?? string.Empty;
            set
            {
                if (DocProperties != null)
                {
                    DocProperties.Name = value;
                }
                else if (VmlShape != null)
                {
                    VmlShape.Id = value;
                }
            }
        }

        public double Width
        {
            get => Extent != null ? Extent.Cx.Value / EmuPerPoint : VmlLength("width");
            set => SetSize(value, true);
        }

        public double Height
        {
            get => Extent != null ? Extent.Cy.Value / EmuPerPoint : VmlLength("height");
            set => SetSize(value, false);
        }

        public double Left
        {
            // In this stub Left, Top, BehindText, AnchorLocked, both relative positions, WrapType
            // and Bounds are write-only, while in Aspose.Words each of them can also be read.
            set => SetFloating(() => pendingLeft = value, anchor => SetOffset(anchor.HorizontalPosition, value));
        }

        public double Top
        {
            set => SetFloating(() => pendingTop = value, anchor => SetOffset(anchor.VerticalPosition, value));
        }

        public bool BehindText
        {
            set => SetFloating(() => pendingBehindText = value, anchor => anchor.BehindDoc = value);
        }

        public bool AnchorLocked
        {
            set => SetFloating(() => pendingAnchorLocked = value, anchor => anchor.Locked = value);
        }

        public RelativeHorizontalPosition RelativeHorizontalPosition
        {
            set => SetFloating(() => pendingHorizontal = value, anchor => anchor.HorizontalPosition.RelativeFrom = HorizontalValues[(int)value]);
        }

        public RelativeVerticalPosition RelativeVerticalPosition
        {
            set => SetFloating(() => pendingVertical = value, anchor => anchor.VerticalPosition.RelativeFrom = VerticalValues[(int)value]);
        }

        /// <summary>Inline keeps the shape in the text line; the other values make it floating with that wrapping.</summary>
        public WrapType WrapType
        {
            set
            {
                var drawing = Drawing;
                if (drawing == null)
                {
                    // A shape with no w:drawing, such as a VML picture, keeps its wrapping
                    // unchanged here with no error, while Aspose.Words changes the wrap type of
                    // such shapes too.
                    return;
                }

                if (value == WrapType.Inline)
                {
                    ToInline(drawing);
                    return;
                }

                var anchor = drawing.Anchor ?? ToAnchor(drawing);
                foreach (var wrap in anchor.ChildElements.Where(c => c.LocalName.StartsWith("wrap", StringComparison.Ordinal)).ToList())
                {
                    wrap.Remove();
                }

                OpenXmlElement newWrap = value == WrapType.None ? new DW.WrapNone()
                    : value == WrapType.TopBottom ? new DW.WrapTopBottom()
                    : (OpenXmlElement)new DW.WrapSquare { WrapText = DW.WrapTextValues.BothSides };
                anchor.InsertBefore(newWrap, anchor.GetFirstChild<DW.DocProperties>());
            }
        }

        public RectangleF Bounds
        {
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }

        public Paragraph ParentParagraph => FindParentParagraph();

        internal W.Drawing Drawing => element as W.Drawing ?? element.Descendants<W.Drawing>().FirstOrDefault();

        private OpenXmlCompositeElement Frame => (OpenXmlCompositeElement)Drawing?.Inline ?? Drawing?.Anchor;

        private DW.Extent Extent => Frame?.GetFirstChild<DW.Extent>();

        private DW.DocProperties DocProperties => Frame?.GetFirstChild<DW.DocProperties>();

        private DocumentFormat.OpenXml.Vml.Shape VmlShape => element.Descendants<DocumentFormat.OpenXml.Vml.Shape>().FirstOrDefault();

        internal override IEnumerable<OpenXmlElement> Payload => new[] { rPr, element }.Where(e => e != null);

        internal T CopyTo<T>(T copy)
            where T : ShapeBase
        {
            copy.rPr = (W.RunProperties)rPr?.CloneNode(true);
            copy.pendingBehindText = pendingBehindText;
            copy.pendingAnchorLocked = pendingAnchorLocked;
            copy.pendingLeft = pendingLeft;
            copy.pendingTop = pendingTop;
            copy.pendingHorizontal = pendingHorizontal;
            copy.pendingVertical = pendingVertical;
            return copy;
        }

        internal override void AppendText(System.Text.StringBuilder text, Action<Node, int> visit)
        {
            visit?.Invoke(this, text.Length);
            text.Append('\u0001');
        }

        private static long Emu(double points) => (long)Math.Round(points * EmuPerPoint);

        private static void SetOffset(OpenXmlCompositeElement position, double points)
        {
            position.RemoveAllChildren();
            position.AppendChild(new DW.PositionOffset(Emu(points).ToString(CultureInfo.InvariantCulture)));
        }

        private void SetFloating(Action remember, Action<DW.Anchor> apply)
        {
            var anchor = Drawing?.Anchor;
            if (anchor == null)
            {
                remember();
            }
            else
            {
                apply(anchor);
            }
        }

        private void SetSize(double points, bool width)
        {
            var extent = Extent;
            if (extent != null)
            {
                if (width)
                {
                    extent.Cx = Emu(points);
                }
                else
                {
                    extent.Cy = Emu(points);
                }

                var transformExtent = Frame.Descendants<A.Transform2D>().FirstOrDefault()?.Extents;
                if (transformExtent != null)
                {
                    if (width)
                    {
                        transformExtent.Cx = Emu(points);
                    }
                    else
                    {
                        transformExtent.Cy = Emu(points);
                    }
                }

                return;
            }

            var shape = VmlShape;
            if (shape != null)
            {
                var name = width ? "width" : "height";
                var style = Regex.Replace(shape.Style?.Value ?? string.Empty, @"(^|;)\s*" + name + @"\s*:[^;]*", string.Empty).Trim(';');
                var value = name + ":" + points.ToString("0.##", CultureInfo.InvariantCulture) + "pt";
                shape.Style = style.Length == 0 ? value : style + ";" + value;
            }
        }

        private double VmlLength(string name)
        {
            var match = Regex.Match(VmlShape?.Style?.Value ?? string.Empty, @"(^|;)\s*" + name + @"\s*:\s*([0-9.]+)\s*(pt|in|cm|mm|px)?");
            if (!match.Success)
            {
                return 0.0;
            }

            var number = double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            switch (match.Groups[3].Value)
            {
                case "in": return number * 72.0;
                case "cm": return number * 72.0 / 2.54;
                case "mm": return number * 72.0 / 25.4;
                case "px": return number * 0.75;
                default: return number;
            }
        }

        private DW.Anchor ToAnchor(W.Drawing drawing)
        {
            var inline = drawing.Inline;
            var anchor = new DW.Anchor
            {
                DistanceFromTop = 0U,
                DistanceFromBottom = 0U,
                DistanceFromLeft = 114300U,
                DistanceFromRight = 114300U,
                SimplePos = false,
                RelativeHeight = 251659264U,
                BehindDoc = pendingBehindText ?? false,
                Locked = pendingAnchorLocked ?? false,
                LayoutInCell = true,
                AllowOverlap = true,
            };
            anchor.AppendChild(new DW.SimplePosition { X = 0L, Y = 0L });
            anchor.AppendChild(new DW.HorizontalPosition(new DW.PositionOffset(Emu(pendingLeft ?? 0).ToString(CultureInfo.InvariantCulture)))
            {
                RelativeFrom = HorizontalValues[(int)(pendingHorizontal ?? RelativeHorizontalPosition.Column)],
            });
            anchor.AppendChild(new DW.VerticalPosition(new DW.PositionOffset(Emu(pendingTop ?? 0).ToString(CultureInfo.InvariantCulture)))
            {
                RelativeFrom = VerticalValues[(int)(pendingVertical ?? RelativeVerticalPosition.Paragraph)],
            });
            anchor.AppendChild(inline?.Extent?.CloneNode(true) ?? new DW.Extent { Cx = 0L, Cy = 0L });
            anchor.AppendChild(inline?.EffectExtent?.CloneNode(true) ?? new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L });
            anchor.AppendChild(new DW.WrapNone());
            anchor.AppendChild(inline?.DocProperties?.CloneNode(true) ?? new DW.DocProperties { Id = 1U, Name = "Picture" });
            anchor.AppendChild(inline?.NonVisualGraphicFrameDrawingProperties?.CloneNode(true) ?? new DW.NonVisualGraphicFrameDrawingProperties());
            if (inline?.Graphic != null)
            {
                anchor.AppendChild(inline.Graphic.CloneNode(true));
            }

            drawing.RemoveAllChildren();
            drawing.AppendChild(anchor);
            return anchor;
        }

        private static void ToInline(W.Drawing drawing)
        {
            var anchor = drawing.Anchor;
            if (anchor == null)
            {
                return;
            }

            var inline = new DW.Inline { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U };
            foreach (var child in new OpenXmlElement[]
                     {
                         anchor.GetFirstChild<DW.Extent>(), anchor.GetFirstChild<DW.EffectExtent>(), anchor.GetFirstChild<DW.DocProperties>(),
                         anchor.GetFirstChild<DW.NonVisualGraphicFrameDrawingProperties>(), anchor.GetFirstChild<A.Graphic>(),
                     }.Where(c => c != null))
            {
                inline.AppendChild(child.CloneNode(true));
            }

            drawing.RemoveAllChildren();
            drawing.AppendChild(inline);
        }
    }

    public class Shape : ShapeBase
    {
        internal Shape(DocumentBase doc, OpenXmlElement element)
            : base(doc, element)
        {
        }

        public override NodeType NodeType => NodeType.Shape;

        public ImageData ImageData => new ImageData(this);

        internal override Node CloneTo(DocumentBase target, bool deep) => CopyTo(new Shape(target, element.CloneNode(true)));

        /// <summary>A new inline picture whose size follows the pixel size and resolution of the image.</summary>
        internal static Shape CreateImage(Document document, byte[] imageBytes)
        {
            var info = ImageInfo.Read(imageBytes);
            var part = document.MainPart.AddImagePart(info.PartType);
            using (var stream = new MemoryStream(imageBytes))
            {
                part.FeedData(stream);
            }

            var relationshipId = document.MainPart.GetIdOfPart(part);
            var cx = (long)Math.Round(info.WidthPixels * 72.0 / info.HorizontalResolution * 12700.0);
            var cy = (long)Math.Round(info.HeightPixels * 72.0 / info.VerticalResolution * 12700.0);
            var picture = new PIC.Picture(
                new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = "Picture" }, new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(new A.Blip { Embed = relationshipId }, new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(
                    new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));
            var inline = new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                new DW.DocProperties { Id = 1U, Name = "Picture" },
                new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                new A.Graphic(new A.GraphicData(picture) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            {
                DistanceFromTop = 0U,
                DistanceFromBottom = 0U,
                DistanceFromLeft = 0U,
                DistanceFromRight = 0U,
            };
            return new Shape(document, new W.Drawing(inline));
        }
    }
}
