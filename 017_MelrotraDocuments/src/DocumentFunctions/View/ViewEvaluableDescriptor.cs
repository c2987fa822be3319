/*
 * Describes the View function, which takes no arguments and has no aliases. Create ignores the
 * parse node and returns whatever evaluable the injected factory provides.
 */
using System.Collections.Generic;
using System.Linq;
using Irony.Parsing;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.View
{
    public class ViewEvaluableDescriptor : IFunctionDescriptor
    {
        private readonly IViewEvaluableFactory evaluableFactory;

        public ViewEvaluableDescriptor(IViewEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name { get { return "View"; } }

        public IEnumerable<string> Aliases { get { return Enumerable.Empty<string>(); } }

        /// <summary>
        /// There is a single signature, and it takes zero parameters.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature { get { return new[] { 0 }; } }

        public IFunction Create(ParseTreeNode parseNode) { return evaluableFactory.GetViewEvaluable(); }
    }
}
