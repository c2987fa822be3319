/*
 * Runs the applicable functions in an Aspose.Words document. FunctionFinder locates the functions
 * and their positions. The text normalizer turns that sequence into functions paired with
 * insertion positions. DocumentFunctionApplier then applies each one in the order the normalizer
 * yields them.
 */
using System.Collections.Generic;
using Aspose.Words;
using Melrotra.Documents.ContentDocumentFunctions;
using Melrotra.Documents.DocumentFunctions.Applicables;

namespace Melrotra.Documents.DocumentFunctions.Applying
{
    public class ApplicableEvaluator : IApplicableEvaluator
    {
        private readonly FunctionFinder functionFinder;
        private readonly DocumentFunctionApplier documentFunctionApplier;
        private readonly DocumentFunctionTextNormalizer documentFunctionTextNormalizer;

        public ApplicableEvaluator(FunctionFinder functionFinder, DocumentFunctionApplier documentFunctionApplier, DocumentFunctionTextNormalizer documentFunctionTextNormalizer)
        {
            this.functionFinder = functionFinder;
            this.documentFunctionApplier = documentFunctionApplier;
            this.documentFunctionTextNormalizer = documentFunctionTextNormalizer;
        }
        
        public void EvaluateApplicables(Document document)
        {
            IEnumerable<FunctionWithPositionInDocument> functions = functionFinder.FindIn(document);

            // Each normalized item is applied as soon as it is enumerated, so the applier receives
            // the items one at a time in the normalizer's order.
            foreach (FunctionWithInsertionPosition functionWithInsertionPosition in documentFunctionTextNormalizer.Normalize(functions))
            {
                documentFunctionApplier.Apply(functionWithInsertionPosition);
            }
        }
    }
}
