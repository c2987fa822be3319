/*
 * Describes the SharePointMetadata function with a fixed name, no aliases and one signature of one
 * argument, and gets its instances from the injected factory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SharePointMetaData
{
    public class SharePointMetadataEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly ISharePointMetadataEvaluableFactory evaluableFactory;

        public SharePointMetadataEvaluableDescriptor(ISharePointMetadataEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "SharePointMetadata";

        public IEnumerable<string> Aliases => Enumerable.Empty<string>();

        /// <summary>
        /// Yields the single value 1, a signature with one parameter that matches the property
        /// argument the evaluable reads at index 0.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature => Enumerable.Repeat(1, 1);

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetSharePointMetadataEvaluable();
        }
    }
}
