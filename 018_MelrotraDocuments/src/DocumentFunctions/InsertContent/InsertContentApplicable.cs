/*
 * Applies an InsertContent call at a run. It evaluates the identifier and language arguments and
 * marks the run's spot with an empty bookmark under a generated name. It then creates a character
 * style with that same name from the run's font and removes the run. Finally it records the
 * identifier, bookmark name, language and font as a Content entry in the smart content gatherer.
 */
using System.Linq;
using Aspose.Words;
using Melrotra.Documents.DocumentFunctions.Applicables;
using Melrotra.Documents.Instruction;
using Melrotra.Functions;
using Melrotra.Functions.Unknown;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class InsertContentApplicable : Function, IApplicable
    {
        private const int IndexOfContentIdentifierEvaluable = 0;
        private const int IndexOfLanguageEvaluable = 1;
        private readonly IBookmarkNameGenerator bookmarkNameGenerator;
        private readonly ISmartContentGatherer smartContentGatherer;

        public InsertContentApplicable(IBookmarkNameGenerator bookmarkNameGenerator, ISmartContentGatherer smartContentGatherer)
        {
            this.bookmarkNameGenerator = bookmarkNameGenerator;
            this.smartContentGatherer = smartContentGatherer;
        }
        
        public void ApplyAt(Node position)
        {
            // The position must be a Run; any other node type makes this cast throw.
            var run = (Run)position;
            // Both arguments are read by index, so the call must carry two of them;
            // InsertContentEvaluable always emits two.
            string insertContentIdentifierEvaluable = Arguments.ElementAt(IndexOfContentIdentifierEvaluable).Evaluate();
            string insertContentLanguageEvaluable = Arguments.ElementAt(IndexOfLanguageEvaluable).Evaluate();
            
            // The font is captured before the run is removed and is passed on into the Content.
            Font font = run.Font;

            string bookmarkName = bookmarkNameGenerator.New();

            var documentBuilder = new DocumentBuilder((Document)run.Document);
            documentBuilder.MoveTo(run);
            // Starting and ending at the same point gives an empty bookmark that marks where the
            // run stood.
            documentBuilder.StartBookmark(bookmarkName);
            documentBuilder.EndBookmark(bookmarkName);

            // The style takes the bookmark's generated name, so each application adds a new style;
            // only the font style, color, bold, italic and underline are copied.
            Aspose.Words.Style style = run.Document.Styles.Add(StyleType.Character, bookmarkName);
            style.Font.Style = font.Style;
            style.Font.Color = font.Color;
            style.Font.Bold = font.Bold;
            style.Font.Italic = font.Italic;
            style.Font.Underline = font.Underline;
            
            run.Remove();

            // The language string is cast to Language; pictures and plain texts start empty.
            smartContentGatherer.Add(new Content(insertContentIdentifierEvaluable, Optional<string>.CreateSet(bookmarkName), Optional<Language>.CreateSet((Language)insertContentLanguageEvaluable), Enumerable.Empty<ContentPicture>(), Enumerable.Empty<ContentPlainText>(), font));
        }
    }
}
