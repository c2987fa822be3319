// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Aspose.Words.Internal;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>Paragraph formatting over a paragraph's w:pPr.</summary>
    public class ParagraphFormat
    {
        private readonly Paragraph paragraph;
        private readonly Action<Style> characterStyleSetter;

        internal ParagraphFormat(Paragraph paragraph, Action<Style> characterStyleSetter = null)
        {
            this.paragraph = paragraph;
            this.characterStyleSetter = characterStyleSetter;
        }

        /// <summary>The paragraph style; without one the default paragraph style ("Normal").</summary>
        public Style Style
        {
            get
            {
                var styles = Document.Styles;
                var id = paragraph.StyleId;
                return (id == null ? null : styles.ById(id)) ?? styles.Default(StyleType.Paragraph);
            }

            set
            {
                if (value != null && value.Type == StyleType.Character)
                {
                    characterStyleSetter?.Invoke(value);
                    return;
                }

                paragraph.pPr?.RemoveAllChildren<W.ParagraphStyleId>();
                if (value != null && value.Type == StyleType.Paragraph && !value.IsDefault)
                {
                    XmlOrder.Set(paragraph.EnsureProperties(), new W.ParagraphStyleId { Val = value.Id }, XmlOrder.ParagraphProperties);
                }
            }
        }

        public string StyleName
        {
            get => Style?.Name;
            set
            {
                var style = Document.Styles[value];
                if (style == null)
                {
                    throw new ArgumentException($"There is no style named '{value}'.");
                }

                Style = style;
            }
        }

        /// <summary>Left indent in points.</summary>
        public double LeftIndent
        {
            get
            {
                var indentation = paragraph.pPr?.Indentation
                    ?? Document.Styles.Chain(paragraph.StyleId ?? Document.Styles.Default(StyleType.Paragraph)?.Id)
                        .Select(s => s.StyleParagraphProperties?.Indentation).FirstOrDefault(i => i != null);
                var twips = indentation?.Left?.Value ?? indentation?.Start?.Value;
                return twips != null && double.TryParse(twips, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value / 20.0 : 0.0;
            }

            set
            {
                var properties = paragraph.EnsureProperties();
                var indentation = properties.Indentation ?? XmlOrder.Set(properties, new W.Indentation(), XmlOrder.ParagraphProperties);
                indentation.Start = null;
                indentation.Left = Math.Round(value * 20.0).ToString(CultureInfo.InvariantCulture);
            }
        }

        private Document Document => (Document)paragraph.Document;
    }
}
