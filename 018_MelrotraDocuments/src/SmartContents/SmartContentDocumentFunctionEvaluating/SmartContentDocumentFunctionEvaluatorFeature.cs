/*
 * Declares the Ninject feature for smart content document function evaluation. It requires the
 * smart content inserter, applicable evaluator and content document function replacer features,
 * and contributes one module with this feature's bindings.
 */
using System.Collections.Generic;
using Melrotra.Documents.ContentDocumentFunctions.Replacing;
using Melrotra.Documents.DocumentFunctions.Applying;
using Melrotra.Documents.SmartContents.Inserting;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating
{
    public class SmartContentDocumentFunctionEvaluatorFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new SmartContentInserterFeature();
                yield return new ApplicableEvaluatorFeature();
                yield return new ContentDocumentFunctionReplacerFeature();
            }
        }

        /// <summary>
        /// A new module instance is created on each read of the property.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules => new[] { new SmartContentDocumentFunctionEvaluatorModule() };
    }
}
