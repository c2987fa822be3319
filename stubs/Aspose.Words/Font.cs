// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using Aspose.Words.Internal;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>
    /// These are numbered 0 to 17 in the order of UnderlineNames, which the setter indexes. Aspose
    /// gives these members other, non-sequential numbers, so stored numbers don't carry over.
    /// </summary>
    public enum Underline
    {
        None,
        Single,
        Words,
        Double,
        Dotted,
        DottedHeavy,
        Thick,
        Dash,
        DashHeavy,
        DashLong,
        DashLongHeavy,
        DotDash,
        DotDashHeavy,
        DotDotDash,
        DotDotDashHeavy,
        Wavy,
        WavyHeavy,
        WavyDouble,
    }

    /// <summary>
    /// Character formatting over a run-properties element (of a run, a style, a content control,
    /// a list level or the builder). Getters return the effective value (direct formatting, then
    /// styles, then document defaults); setters write direct formatting.
    /// </summary>
    public class Font
    {
        private static readonly string[] UnderlineNames =
        {
            "none", "single", "words", "double", "dotted", "dottedHeavy", "thick", "dash", "dashedHeavy", "dashLong",
            "dashLongHeavy", "dotDash", "dashDotHeavy", "dotDotDash", "dashDotDotHeavy", "wave", "wavyHeavy", "wavyDouble",
        };

        private readonly Document document;
        private readonly Func<bool, OpenXmlCompositeElement> properties;
        private readonly Func<IEnumerable<OpenXmlElement>> inherited;
        private readonly Style ownerStyle;

        private Font(Document document, Func<bool, OpenXmlCompositeElement> properties, Func<IEnumerable<OpenXmlElement>> inherited, Style ownerStyle)
        {
            this.document = document;
            this.properties = properties;
            this.inherited = inherited;
            this.ownerStyle = ownerStyle;
        }

        public bool Bold
        {
            get => GetToggle<W.Bold>();
            set => SetToggle(value, () => new W.Bold(), v => new W.Bold { Val = v });
        }

        public bool Italic
        {
            get => GetToggle<W.Italic>();
            set => SetToggle(value, () => new W.Italic(), v => new W.Italic { Val = v });
        }

        public Color Color
        {
            get
            {
                var val = Find<W.Color>()?.Val?.Value;
                if (string.IsNullOrEmpty(val) || val == "auto" || val.Length != 6
                    || !int.TryParse(val, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
                {
                    return Color.Empty;
                }

                return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            }

            set
            {
                RemoveDirect<W.Color>();
                if (!value.IsEmpty)
                {
                    Set(new W.Color { Val = $"{value.R:X2}{value.G:X2}{value.B:X2}" });
                }
                else if (Find<W.Color>() != null)
                {
                    Set(new W.Color { Val = "auto" });
                }
            }
        }

        public Underline Underline
        {
            get
            {
                var u = Find<W.Underline>();
                if (u == null)
                {
                    return Underline.None;
                }

                var val = u.GetAttributes().FirstOrDefault(a => a.LocalName == "val").Value;
                var index = Array.IndexOf(UnderlineNames, val ?? "single");
                return index < 0 ? Underline.Single : (Underline)index;
            }

            set
            {
                RemoveDirect<W.Underline>();
                if (value != Underline.None || Find<W.Underline>() != null)
                {
                    var u = new W.Underline();
                    u.SetAttribute(new OpenXmlAttribute("w", "val", Xml.WordNamespace, UnderlineNames[(int)value]));
                    Set(u);
                }
            }
        }

        /// <summary>
        /// The character style; for the font of a style this is the style it is based on. Without a
        /// character style the default paragraph font style is returned.
        /// </summary>
        public Style Style
        {
            get
            {
                if (ownerStyle != null)
                {
                    var basedOn = ownerStyle.element.BasedOn?.Val?.Value;
                    return basedOn == null ? null : document.Styles.ById(basedOn);
                }

                var id = (properties(false) as OpenXmlCompositeElement)?.GetFirstChild<W.RunStyle>()?.Val?.Value;
                return (id == null ? null : document.Styles.ById(id)) ?? document.Styles.Default(StyleType.Character);
            }

            set
            {
                if (ownerStyle != null)
                {
                    if (value == null || value.element == ownerStyle.element)
                    {
                        ownerStyle.element.BasedOn = null;
                    }
                    else if (value.Type == ownerStyle.Type)
                    {
                        XmlOrder.Set(ownerStyle.element, new W.BasedOn { Val = value.Id }, XmlOrder.Style);
                    }

                    return;
                }

                var style = value;
                if (style != null && style.Type == StyleType.Paragraph)
                {
                    var link = style.element.LinkedStyle?.Val?.Value;
                    style = link == null ? null : document.Styles.ById(link);
                    if (style == null)
                    {
                        return;
                    }
                }

                RemoveDirect<W.RunStyle>();
                if (style != null && style.Type == StyleType.Character && !style.IsDefault)
                {
                    Set(new W.RunStyle { Val = style.Id });
                }
            }
        }

        internal static Font ForRun(Inline inline)
        {
            var document = (Document)inline.Document;
            return new Font(
                document,
                create => create ? inline.rPr ??= new W.RunProperties() : inline.rPr,
                () => Inherited(document, inline.rPr, inline.FindParentParagraph()),
                null);
        }

        internal static Font ForStyle(Style style)
            => new Font(
                style.document,
                create => create ? style.element.StyleRunProperties ?? XmlOrder.Set(style.element, new W.StyleRunProperties(), XmlOrder.Style) : style.element.StyleRunProperties,
                () => style.document.Styles.Chain(style.element.BasedOn?.Val?.Value).Select(s => (OpenXmlElement)s.StyleRunProperties)
                    .Concat(new[] { DocumentDefaults(style.document) }).Where(e => e != null),
                style);

        /// <summary>A font over any run-properties element (content control, list level, builder).</summary>
        internal static Font ForProperties(Document document, Func<bool, OpenXmlCompositeElement> properties, Func<Paragraph> paragraph)
            => new Font(document, properties, () => Inherited(document, properties(false), paragraph()), null);

        private static IEnumerable<OpenXmlElement> Inherited(Document document, OpenXmlCompositeElement direct, Paragraph paragraph)
        {
            var styles = document.Styles;
            var runStyle = direct?.GetFirstChild<W.RunStyle>()?.Val?.Value;
            foreach (var style in styles.Chain(runStyle))
            {
                if (style.StyleRunProperties != null)
                {
                    yield return style.StyleRunProperties;
                }
            }

            var paragraphStyle = paragraph?.StyleId ?? styles.Default(StyleType.Paragraph)?.Id;
            foreach (var style in styles.Chain(paragraphStyle))
            {
                if (style.StyleRunProperties != null)
                {
                    yield return style.StyleRunProperties;
                }
            }

            var defaults = DocumentDefaults(document);
            if (defaults != null)
            {
                yield return defaults;
            }
        }

        private static OpenXmlElement DocumentDefaults(Document document)
            => document.StylesRoot().DocDefaults?.RunPropertiesDefault?.RunPropertiesBaseStyle;

        private T Find<T>()
            where T : OpenXmlElement
        {
            var direct = properties(false)?.GetFirstChild<T>();
            return direct ?? inherited().Select(e => e.GetFirstChild<T>()).FirstOrDefault(e => e != null);
        }

        private bool GetToggle<T>()
            where T : W.OnOffType
        {
            var element = Find<T>();
            return element != null && (element.Val == null || element.Val.Value);
        }

        private void SetToggle<T>(bool value, Func<T> on, Func<bool, T> explicitValue)
            where T : W.OnOffType
        {
            RemoveDirect<T>();
            if (value)
            {
                Set(on());
            }
            else if (GetToggle<T>())
            {
                Set(explicitValue(false));
            }
        }

        private void RemoveDirect<T>()
            where T : OpenXmlElement
        {
            properties(false)?.RemoveAllChildren<T>();
        }

        private void Set(OpenXmlElement element) => XmlOrder.Set(properties(true), element, XmlOrder.RunProperties);
    }
}
