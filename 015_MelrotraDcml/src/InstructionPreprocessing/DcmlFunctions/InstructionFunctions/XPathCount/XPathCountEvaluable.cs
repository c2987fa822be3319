/*
 * Implements the one-argument count function. It evaluates its argument to get an XPath
 * expression, runs that over the whole DCML data element, and returns the match count as an
 * invariant-culture string, for example "3".
 */
using System.Linq;
using System.Globalization;

using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount
{
    public class XPathCountEvaluable : Function, IEvaluable
    {
        private readonly DcmlData dcmlData;
        private readonly EnumerableXPathQuery enumerableXPathQuery;

        public XPathCountEvaluable(DcmlData dcmlData, EnumerableXPathQuery enumerableXPathQuery)
        {
            this.dcmlData = dcmlData;
            this.enumerableXPathQuery = enumerableXPathQuery;
        }

        public string Evaluate()
        {
            string xpathExpression = Arguments.ElementAt(0).Evaluate();
            // A query that throws is logged by EnumerableXPathQuery and yields an empty list, so
            // the result is "0".
            return enumerableXPathQuery.Evaluate(dcmlData.Data, xpathExpression).Count().ToString(CultureInfo.InvariantCulture);
        }
    }
}
