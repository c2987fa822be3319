/*
 * Describes the CustomXmlPart function with a fixed name, no aliases and one signature of two
 * arguments, and gets its instances from the injected factory.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.CustomXmlPart
{
    public class CustomXmlPartEvaluableDescriptor : FunctionDescriptorWithArguments<IEvaluable>, IFunctionDescriptor
    {
        private readonly ICustomXmlPartEvaluableFactory evaluableFactory;

        public CustomXmlPartEvaluableDescriptor(ICustomXmlPartEvaluableFactory evaluableFactory)
        {
            this.evaluableFactory = evaluableFactory;
        }

        public string Name => "CustomXmlPart";

        public IEnumerable<string> Aliases => Enumerable.Empty<string>();

        /// <summary>
        /// Yields the single value 2, which means one signature with two parameters: the namespace,
        /// then the XPath.
        /// </summary>
        public IEnumerable<int> ParametersPerSignature => Enumerable.Repeat(2, 1);

        /// <summary>
        /// Each call asks the factory for an evaluable, so whether instances are new or shared
        /// depends on the factory.
        /// </summary>
        protected override IFunction CreateDocumentFunction()
        {
            return evaluableFactory.GetCustomXmlPartEvaluable();
        }
    }
}
