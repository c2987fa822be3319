/*
 * Replaces a run in an Aspose.Words document with text written through a DocumentBuilder. The
 * first function argument gives the text and the second gives the style name, which is looked up
 * in the document's styles. A missing style is logged, and the builder keeps its current paragraph
 * style.
 */
namespace Melrotra.Documents.DocumentFunctions.Style
{
	using System.Linq;
	using Aspose.Words;
	using global::Melrotra.Documents.DocumentFunctions.Applicables;
	using global::Melrotra.Functions;
	using global::Melrotra.Logging;

	public class StyleApplicable : Function, IApplicable
	{
		private readonly ILogger logger;

		public StyleApplicable(ILogger logger)
		{
			this.logger = logger;
		}

		public void ApplyAt(Node position)
		{
			// The cast throws InvalidCastException if the position is any node other than a Run.
			var runOfDocument = (Run)position;
			var textToWrite = this.Arguments.ElementAt(0).Evaluate();
			var styleToApply = this.GetStyleFor(runOfDocument);

			WriteTextWithStyleAt(runOfDocument, textToWrite, styleToApply);

			// The run is removed only after writing, because the builder was positioned at this
			// run.
			runOfDocument.Remove();
		}

		private static void WriteTextWithStyleAt(Run run, string textToWrite, Style style)
		{
			var documentBuilder = new DocumentBuilder((Aspose.Words.Document)run.Document);
			documentBuilder.MoveTo(run);
			// With a null style the builder's existing paragraph style at that position is kept.
			documentBuilder.ParagraphFormat.Style = style ?? documentBuilder.ParagraphFormat.Style;
			documentBuilder.Write(textToWrite);
		}

		private Style GetStyleFor(Run runOfDocument)
		{
			var styleName = this.Arguments.ElementAt(1).Evaluate();
			var style = runOfDocument.Document.Styles[styleName];

			this.LogIfStyleNotFound(styleName, runOfDocument, style);

			return style;
		}

		private void LogIfStyleNotFound(string styleName, Run runOfDocument, Style style)
		{
			if (style == null)
			{
				this.logger.LogStyleNotFound(styleName, runOfDocument.Document.Styles.Cast<Style>().Select(s => s.Name));
			}
		}
	}
}
