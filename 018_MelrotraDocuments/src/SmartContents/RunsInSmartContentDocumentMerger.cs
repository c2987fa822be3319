/*
 * Merges adjacent runs that share formatting across a whole smart content document in one call.
 */
using Melrotra.Documents.Instruction;
using Aspose.Words;

namespace Melrotra.Documents.SmartContents
{
    public class RunsInSmartContentDocumentMerger
    {
        public virtual void Merge(Document contentDocument)
        {
            contentDocument.JoinRunsWithSameFormatting();
        }
    }
}
