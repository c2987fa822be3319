/*
 * Describes the Translation function, alias Translate, which takes one or two arguments. The
 * inherited Create gets a function from GetTranslateEvaluable and appends the parse node's
 * children as the key and the optional language.
 */
using System.Collections.Generic;

namespace Melrotra.Functions.Translation
{
    public class TranslationEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly ITranslationEvaluableFactory evaluableFactory;

        public TranslationEvaluableDescriptor(
            ITranslationEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Translation";
        public IEnumerable<string> Aliases => new[] { "Translate" };
        public IEnumerable<int> ParametersPerSignature => new[] { 1, 2 };

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetTranslateEvaluable();
        }
    }
}
