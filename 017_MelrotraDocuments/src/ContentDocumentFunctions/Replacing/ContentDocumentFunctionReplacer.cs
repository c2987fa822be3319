/*
 * Replaces document functions in a content document in three steps. The finder locates each
 * function with its position, and the normalizer turns those positions into insertion positions.
 * The writer then writes each evaluated function into the document, in the order the normalizer
 * yields them. The three collaborators are injected once and kept read-only, and the replacer
 * holds no per-document state.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Melrotra.Documents.ContentDocumentFunctions;

namespace Melrotra.Documents.ContentDocumentFunctions.Replacing
{
    public class ContentDocumentFunctionReplacer : IContentDocumentFunctionReplacer
    {
        private readonly EvaluatedDocumentFunctionWriter evaluatedDocumentFunctionWriter;
        private readonly FunctionFinder functionFinder;
        private readonly DocumentFunctionTextNormalizer documentFunctionTextNormalizer;

        public ContentDocumentFunctionReplacer(EvaluatedDocumentFunctionWriter evaluatedDocumentFunctionWriter, FunctionFinder functionFinder, DocumentFunctionTextNormalizer documentFunctionTextNormalizer)
        {
            this.evaluatedDocumentFunctionWriter = evaluatedDocumentFunctionWriter;
            this.functionFinder = functionFinder;
            this.documentFunctionTextNormalizer = documentFunctionTextNormalizer;
        }

        public void ReplaceDocumentFunctionsIn(Document contentDocument)
        {
            IEnumerable<FunctionWithPositionInDocument> functions = functionFinder.FindIn(contentDocument);

            // Normalizing must come before writing because the writer accepts insertion positions,
            // not the raw positions from the finder.
            IEnumerable<FunctionWithInsertionPosition> sameRunFunctions = this.documentFunctionTextNormalizer.Normalize(functions);

            foreach (FunctionWithInsertionPosition functionWithInsertionPosition in sameRunFunctions)
            {
                evaluatedDocumentFunctionWriter.Write(contentDocument, functionWithInsertionPosition);
            }
        }
    }
}
