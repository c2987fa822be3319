/*
 * Describes the applicable InsertContent function. It shares its name with the evaluable
 * descriptor, takes Literal arguments instead of evaluables, and creates each instance through the
 * injected factory.
 */
using Melrotra.Documents.DocumentFunctions.Applicables;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class InsertContentApplicableDescriptor : FunctionDescriptorWithArguments<Literal>, IApplicableDescriptor
    {
        private readonly IInsertContentApplicableFactory insertContentApplicableFactory;

        public InsertContentApplicableDescriptor(IInsertContentApplicableFactory insertContentApplicableFactory)
        {
            this.insertContentApplicableFactory = insertContentApplicableFactory;
        }

        public string Name
        {
            get { return "InsertContent"; }
        }

        protected override IFunction CreateDocumentFunction()
        {
            return insertContentApplicableFactory.GetInsertContentApplicable();
        }
    }
}
