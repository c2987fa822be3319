// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Lists
{
    using System.Linq;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>A list of the numbering part, identified by its w:num id.</summary>
    public class List
    {
        internal List(Document document, int numberingId)
        {
            Document = document;
            NumberingId = numberingId;
        }

        internal Document Document { get; }

        internal int NumberingId { get; }

        /// <summary>The level definition: a w:lvlOverride of the list, else the level of its abstract list.</summary>
        internal W.Level Level(int levelNumber)
        {
            var numbering = Document.NumberingRoot(false);
            var instance = numbering?.Elements<W.NumberingInstance>().FirstOrDefault(n => n.NumberID?.Value == NumberingId);
            if (instance == null)
            {
                return null;
            }

            var overridden = instance.Elements<W.LevelOverride>().FirstOrDefault(o => o.LevelIndex?.Value == levelNumber)?.GetFirstChild<W.Level>();
            if (overridden != null)
            {
                return overridden;
            }

            var abstractId = instance.AbstractNumId?.Val?.Value;
            return numbering.Elements<W.AbstractNum>().FirstOrDefault(a => a.AbstractNumberId?.Value == abstractId)
                ?.Elements<W.Level>().FirstOrDefault(l => l.LevelIndex?.Value == levelNumber);
        }
    }

    public class ListLevel
    {
        private readonly Document document;
        private readonly W.Level level;

        internal ListLevel(Document document, W.Level level)
        {
            this.document = document;
            this.level = level;
        }

        /// <summary>The formatting of the number or bullet (the w:rPr of the level).</summary>
        public Font Font => Font.ForProperties(
            document,
            create => create ? level.NumberingSymbolRunProperties ??= new W.NumberingSymbolRunProperties() : level.NumberingSymbolRunProperties,
            () => null);
    }
}
