/*
 * Base for descriptors of zero-argument functions that each report one document state. A subclass
 * supplies the factory, the state and the function name. The name is exposed as Name, and the
 * state is passed to the factory whenever a function instance is requested.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions
{
    public abstract class DocumentStateEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IDocumentStateEvaluableFactory factory;
        private readonly DocumentState documentState;
        private readonly string functionName;

        protected DocumentStateEvaluableDescriptor(
            IDocumentStateEvaluableFactory factory,
            DocumentState documentState,
            string functionName)
        {
            this.factory = factory;
            this.documentState = documentState;
            this.functionName = functionName;
        }

        public string Name => functionName;

        public IEnumerable<string> Aliases => Enumerable.Empty<string>();

        /// <summary>
        /// One signature with no parameters.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature => Enumerable.Repeat(0, 1);

        protected override IFunction CreateDocumentFunction()
        {
            // The stored state selects which evaluable the factory returns.
            return factory.GetDocumentStateEvaluable(documentState);
        }
    }
}
