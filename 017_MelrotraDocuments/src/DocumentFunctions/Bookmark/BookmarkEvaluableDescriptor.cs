/*
 * Describes a document function called Bookmark, also reachable as GetBookmarkValue, that takes
 * one or two arguments. Its CreateDocumentFunction override asks the injected
 * IBookmarkEvaluableFactory for a bookmark evaluable, which the Ninject module binds in transient
 * scope.
 */
using System.Collections.Generic;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Bookmark
{
    public class BookmarkEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly IBookmarkEvaluableFactory evaluableFactory;

        public BookmarkEvaluableDescriptor(IBookmarkEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "Bookmark";

        public IEnumerable<string> Aliases => new[] {"GetBookmarkValue"};

        public IEnumerable<int> ParametersPerSignature
        {
            get { return new[] {1, 2}; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetBookmarkValueEvaluable();
        }
    }
}
