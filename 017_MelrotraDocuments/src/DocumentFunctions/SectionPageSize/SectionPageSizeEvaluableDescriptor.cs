/*
 * Describes the SectionPageSize function, which takes no arguments and has no aliases. Instances
 * come from the injected factory, and the parse node passed to Create is not used.
 */
using System.Collections.Generic;
using System.Linq;
using Irony.Parsing;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.SectionPageSize
{
    public class SectionPageSizeEvaluableDescriptor : IFunctionDescriptor
    {
        private readonly ISectionPageSizeEvaluableFactory evaluableFactory;

        public SectionPageSizeEvaluableDescriptor(ISectionPageSizeEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name { get { return "SectionPageSize"; } }

        public IEnumerable<string> Aliases { get { return Enumerable.Empty<string>(); } }

        /// <summary>
        /// There is a single signature, and it takes zero parameters.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature { get { return new[] { 0 }; } }

        public IFunction Create(ParseTreeNode parseNode)
        {
            return evaluableFactory.GetSectionPageSizeEvaluable();
        }
    }
}
