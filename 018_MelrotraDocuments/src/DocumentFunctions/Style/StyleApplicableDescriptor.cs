/*
 * Describes the applicable Style function. It takes Literal arguments instead of evaluables and
 * creates each instance through the factory's GetStyleApplicable.
 */
using Melrotra.Documents.DocumentFunctions.Applicables;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Style
{
    public class StyleApplicableDescriptor : FunctionDescriptorWithArguments<Literal>, IApplicableDescriptor
    {
        private readonly IStyleApplicableFactory styleApplicableFactory;

        public StyleApplicableDescriptor(IStyleApplicableFactory styleApplicableFactory)
        {
            this.styleApplicableFactory = styleApplicableFactory;
        }

        public string Name
        {
            get { return "Style"; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return styleApplicableFactory.GetStyleApplicable();
        }
    }
}
