using System.Linq;
using Melrotra.Documents.Instruction;
using Melrotra.Logging;
using Aspose.Words;
using Aspose.Words.Markup;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///    Inserts a plain text from a statement into a smart content.
    /// </summary>
    public class PlainTextFromStatementIntoSmartContentDocumentInserter
    {
        private readonly ILogger logger;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PlainTextFromStatementIntoSmartContentDocumentInserter" /> class.
        /// This inserts plain text in the statement into smart contents.
        /// </summary>
        /// <param name="logger">The logger to log missing plain text tags.</param>
        public PlainTextFromStatementIntoSmartContentDocumentInserter(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        ///     Inserts the PlainTexts into the smart content document.
        /// </summary>
        /// <param name="contentDocument">The content document which can hold content control tags.</param>
        /// <param name="content">The content instruction.</param>
        public virtual void Insert(Document contentDocument, Content content)
        {
            foreach (var plainText in content.PlainTexts)
            {
                var plainTextContentControls = contentDocument.FindPlainTextContentControls(plainText.ContentControlTag).ToList();

                // A tag with no matching control is only logged as a warning, and the remaining
                // plain texts still go in.
                if (!plainTextContentControls.Any())
                {
                    this.logger.LogNoMatchingPlainTextContentControl(content.Id, plainText.ContentControlTag);
                    continue;
                }

                foreach (var plainTextContentControl in plainTextContentControls)
                {
                    // CRLF becomes a line break, so multi-line text stays inside one control
                    // instead of starting new paragraphs.
                    var text = plainText.Text.Replace(ControlChar.CrLf, ControlChar.LineBreak);
                    plainTextContentControl.SetText(text);
                }
            }
        }
    }

    public static class PlainTextFromStatementIntoSmartContentDocumentInserterLogExtensionMethods
    {
        public static void LogNoMatchingPlainTextContentControl(this ILogger logger, string idOfContent, string plainTextContentControlTag)
        {
            logger.Warn(FormatNoMatchingPlainTextContentControl(idOfContent, plainTextContentControlTag));
        }

        /// <summary>
        /// Public and separate from the log call, so the message can be built without a logger.
        /// </summary>
        public static string FormatNoMatchingPlainTextContentControl(string idOfContent, string plainTextContentControlTag)
        {
            return $"PlainText with Tag `{plainTextContentControlTag}` could not be inserted into Smart content with id `{idOfContent}` because there is no matching PlainTextContentControl.";
        }
    }
}
