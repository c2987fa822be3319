/*
 * Contract for replacing the document functions inside an Aspose.Words content document.
 */
using Aspose.Words;
using Melrotra.Documents.ContentDocumentFunctions;

namespace Melrotra.Documents.ContentDocumentFunctions.Replacing
{
    public interface IContentDocumentFunctionReplacer
    {
        void ReplaceDocumentFunctionsIn(Document contentDocument);
    }
}
