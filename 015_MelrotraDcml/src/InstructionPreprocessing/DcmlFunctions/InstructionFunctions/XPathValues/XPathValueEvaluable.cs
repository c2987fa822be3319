/*
 * Implements the one-argument value function. It evaluates its argument to an XPath expression and
 * runs it over the whole DCML data element, returning the first element's or attribute's escaped
 * text, a boolean string, or an empty string.
 */
using System.Linq;

using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues
{
    public class XPathValueEvaluable : Function, IEvaluable
    {
        private readonly DcmlData dcmlData;
        private readonly ValueXPathQuery valueXPathQuery;

        public XPathValueEvaluable(DcmlData dcmlData, ValueXPathQuery valueXPathQuery)
        {
            this.dcmlData = dcmlData;
            this.valueXPathQuery = valueXPathQuery;
        }

        public string Evaluate()
        {
            string xpathExpression = Arguments.ElementAt(0).Evaluate();
            return valueXPathQuery.Evaluate(dcmlData.Data, xpathExpression);
        }
    }
}
