/*
 * Converts the source text with the given language code, hands the result to the text function
 * replacer, and returns the replaced text.
 */
using Melrotra.Functions.Replacing;

namespace Melrotra.Documents.DocumentFunctions
{
    public class DocumentFunctionConsumer
    {
        private readonly ITextFunctionReplacer textFunctionReplacer;

        public DocumentFunctionConsumer(ITextFunctionReplacer textFunctionReplacer)
        {
            this.textFunctionReplacer = textFunctionReplacer;
        }

        public virtual string Execute(string sourceText, string languageCode)
        {
            // Conversion must come first because the replacer only sees the converted text.
            var transformedText = sourceText.ConvertXmlToDocumentFunction(languageCode);
            return textFunctionReplacer.ReplaceIn(transformedText);
        }
    }
}
