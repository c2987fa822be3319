/*
 * Describes the evaluable Style function: its name, no aliases, and exactly two arguments, the
 * text and then the style, which StyleEvaluable reads by index. A new StyleEvaluable comes from
 * the injected factory each time one is created.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Style
{
    public class StyleEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IStyleEvaluableFactory evaluableFactory;

        public StyleEvaluableDescriptor(IStyleEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name
        {
            get { return "Style"; }
        }

        public IEnumerable<string> Aliases
        {
            get { return Enumerable.Empty<string>(); }
        }
        
        public IEnumerable<int> ParametersPerSignature
        {
            get { return new[] {2}; }
        }
        
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetStyleEvaluable();
        }
    }
}
