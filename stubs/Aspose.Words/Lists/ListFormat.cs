// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Lists
{
    using System.Linq;
    using Aspose.Words.Internal;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>The list membership of a paragraph (w:numPr), direct or from its style.</summary>
    public class ListFormat
    {
        private readonly Paragraph paragraph;

        internal ListFormat(Paragraph paragraph)
        {
            this.paragraph = paragraph;
        }

        public List List
        {
            get
            {
                var id = EffectiveNumberingId();
                return id == 0 ? null : new List(Document, id);
            }

            set
            {
                if (value == null)
                {
                    RemoveNumbers();
                    return;
                }

                var level = paragraph.pPr?.NumberingProperties?.NumberingLevelReference?.Val?.Value ?? 0;
                XmlOrder.Set(
                    paragraph.EnsureProperties(),
                    new W.NumberingProperties(new W.NumberingLevelReference { Val = level }, new W.NumberingId { Val = value.NumberingId }),
                    XmlOrder.ParagraphProperties);
            }
        }

        public int ListLevelNumber
        {
            get => paragraph.pPr?.NumberingProperties?.NumberingLevelReference?.Val?.Value
                   ?? StyleNumbering()?.NumberingLevelReference?.Val?.Value ?? 0;
            set
            {
                var properties = paragraph.EnsureProperties();
                var numbering = properties.NumberingProperties ?? XmlOrder.Set(properties, new W.NumberingProperties(), XmlOrder.ParagraphProperties);
                numbering.NumberingLevelReference = new W.NumberingLevelReference { Val = value };
            }
        }

        public ListLevel ListLevel
        {
            get
            {
                var level = List?.Level(ListLevelNumber);
                return level == null ? null : new ListLevel(Document, level);
            }
        }

        /// <summary>Takes the paragraph out of its list; numbering from the style is switched off with numId 0.</summary>
        public void RemoveNumbers()
        {
            paragraph.pPr?.RemoveAllChildren<W.NumberingProperties>();
            if ((StyleNumbering()?.NumberingId?.Val?.Value ?? 0) != 0)
            {
                XmlOrder.Set(paragraph.EnsureProperties(), new W.NumberingProperties(new W.NumberingId { Val = 0 }), XmlOrder.ParagraphProperties);
            }
        }

        internal int EffectiveNumberingId()
            => paragraph.pPr?.NumberingProperties?.NumberingId?.Val?.Value ?? StyleNumbering()?.NumberingId?.Val?.Value ?? 0;

        private Document Document => (Document)paragraph.Document;

        private W.NumberingProperties StyleNumbering()
        {
            var styles = Document.Styles;
            return styles.Chain(paragraph.StyleId ?? styles.Default(StyleType.Paragraph)?.Id)
                .Select(s => s.StyleParagraphProperties?.NumberingProperties).FirstOrDefault(n => n != null);
        }
    }
}
