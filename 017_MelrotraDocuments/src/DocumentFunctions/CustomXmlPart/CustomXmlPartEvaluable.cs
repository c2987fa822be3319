/*
 * Evaluates two arguments, a namespace and an XPath, passes both to the custom XML part value
 * reader, and returns its string result. The namespace argument is evaluated before the XPath one,
 * so nested functions run in that order.
 */
using System.Linq;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.CustomXmlPart
{
    public class CustomXmlPartEvaluable : Function, IEvaluable
    {
        /// <summary>
        /// These positions match the two-parameter signature that the descriptor declares.
        /// </summary>
        private const int IndexOfNamespaceArgument = 0;
        private const int IndexOfXPathArgument = 1;

        private readonly ICustomXmlPartValueReader customXmlPartValueReader;

        public CustomXmlPartEvaluable(ICustomXmlPartValueReader customXmlPartValueReader)
        {
            this.customXmlPartValueReader = customXmlPartValueReader;
        }

        public string Evaluate()
        {
            var xmlPartNamespace = EvaluateNamespaceOfValue();
            var xpath = EvaluateXPathOfValue();
            return customXmlPartValueReader.ReadCustomXmlPartValue(xmlPartNamespace, xpath);
        }

        private string EvaluateNamespaceOfValue()
        {
            return Arguments.ElementAt(IndexOfNamespaceArgument).Evaluate();
        }

        private string EvaluateXPathOfValue()
        {
            return Arguments.ElementAt(IndexOfXPathArgument).Evaluate();
        }
    }
}
