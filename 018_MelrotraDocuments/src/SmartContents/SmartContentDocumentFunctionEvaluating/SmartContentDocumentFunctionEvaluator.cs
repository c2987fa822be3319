/*
 * Loads a smart content, evaluates the document functions inside it and follows nested smart
 * contents recursively, collecting every one that loads. Evaluate asks ISmartContentsLoader for
 * the content and hands the content's named values to IValueEvaluableContextModifier. It then lets
 * IContentDocumentFunctionReplacer replace the functions in the content's document. Nested
 * contents are found by running a smart content applicable evaluator that reports into a private
 * gatherer, and each one goes through Evaluate with the same folder list.
 */
using System.Collections.Generic;
using Appccelerate.IO;
using Aspose.Words;
using Melrotra.Documents.ContentDocumentFunctions.Replacing;
using Melrotra.Documents.DocumentFunctions.Applying;
using Melrotra.Documents.DocumentFunctions.InsertContent;
using Melrotra.Documents.DocumentFunctions.Value;
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating
{
    public class SmartContentDocumentFunctionEvaluator : ISmartContentDocumentFunctionEvaluator
    {
        private readonly IContentDocumentFunctionReplacer contentDocumentFunctionReplacer;
        private readonly ISmartContentsLoader smartContentsLoader;
        private readonly IApplicableEvaluatorFactory applicableEvaluatorFactory;
        private readonly IValueEvaluableContextModifier valueEvaluableContextModifier;

        public SmartContentDocumentFunctionEvaluator(
            IContentDocumentFunctionReplacer contentDocumentFunctionReplacer,
            ISmartContentsLoader smartContentsLoader,
            IApplicableEvaluatorFactory applicableEvaluatorFactory,
            IValueEvaluableContextModifier valueEvaluableContextModifier)
        {
            this.contentDocumentFunctionReplacer = contentDocumentFunctionReplacer;
            this.smartContentsLoader = smartContentsLoader;
            this.applicableEvaluatorFactory = applicableEvaluatorFactory;
            this.valueEvaluableContextModifier = valueEvaluableContextModifier;
        }

        /// <summary>
        /// The result is in depth-first order, parent before its nested contents: if A holds B and
        /// C, and B holds D, the list is A, B, D, C. A content that fails to load adds nothing, and
        /// no contents below it are reached.
        /// </summary>
        public IReadOnlyCollection<SmartContentData> Evaluate(Content content, IReadOnlyList<AbsoluteFolderPath> smartContentFolders)
        {
            var loadSmartContentResult = this.smartContentsLoader.LoadContent(content, smartContentFolders);

            if (!loadSmartContentResult.Loaded)
            {
                return new List<SmartContentData>();
            }

            var smartContentData = loadSmartContentResult.SmartContentData;
            var gathered = new List<SmartContentData> { smartContentData };

            // Context must be set before replacement so the functions in this document read this
            // content's values; nested calls later set their own context.
            this.valueEvaluableContextModifier.SetContext(smartContentData.Values);

            this.contentDocumentFunctionReplacer.ReplaceDocumentFunctionsIn(smartContentData.AsposeDocument);

            var nestedSmartContents = this.GatherNestedSmartContents(smartContentData.AsposeDocument);

            foreach (var smartContent in nestedSmartContents)
            {
                var result = this.Evaluate(smartContent, smartContentFolders);

                gathered.AddRange(result);
            }

            return gathered;
        }

        private IEnumerable<Content> GatherNestedSmartContents(Document document)
        {
            var smartContentGatherer = new SmartContentGatherer();

            // Whatever the evaluator passes to the gatherer's Add is returned, in the order it was
            // added.
            this.applicableEvaluatorFactory.GetSmartContentApplicableEvaluator(smartContentGatherer).EvaluateApplicables(document);

            return smartContentGatherer.GatheredSmartContents;
        }

        private class SmartContentGatherer : ISmartContentGatherer
        {
            private readonly List<Content> gatheredSmartContents = new List<Content>();

            public List<Content> GatheredSmartContents => this.gatheredSmartContents;

            public void Add(Content content)
            {
                this.GatheredSmartContents.Add(content);
            }
        }
    }
}
