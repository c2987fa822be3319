/*
 * Implements the three-argument loop: argument 0 is a loop id, argument 1 is an XPath expression
 * run over the whole DCML data, and argument 2 is the body. For each matching element it stores a
 * copy under the id in the shared loop data, evaluates the body again, and appends the result.
 * Three matches give body1 + body2 + body3, and no matches give an empty string.
 */
using System.Linq;
using System.Text;

using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops
{
    public class XPathLoopEvaluable : Function, IEvaluable
    {
        private const int IndexOfXPathExpressionArgument = 1;
        private const int IndexOfBodyArgument = 2;
        private const int IndexOfIdArgument = 0;

        private readonly DcmlData dcmlData;
        private readonly EnumerableXPathQuery enumerableXPathQuery;
        private readonly IModifiableLoopData loopData;

        public XPathLoopEvaluable(DcmlData dcmlData, EnumerableXPathQuery enumerableXPathQuery, IModifiableLoopData loopData)
        {
            this.dcmlData = dcmlData;
            this.enumerableXPathQuery = enumerableXPathQuery;
            this.loopData = loopData;
        }

        public string Evaluate()
        {
            var id = Arguments.ElementAt(IndexOfIdArgument).Evaluate();
            var xpathExpression = Arguments.ElementAt(IndexOfXPathExpressionArgument).Evaluate();

            var returnValue = new StringBuilder();
            foreach (var loopContent in enumerableXPathQuery.Evaluate(dcmlData.Data, xpathExpression))
            {
                // Storing before the body runs is what lets XPathLoopValue calls in the body see
                // the current element. The copy has no parent, so upward axes stop at it. After
                // the loop, the id still holds the last element.
                loopData.AddOrReplace(id, new System.Xml.Linq.XElement(loopContent));
                // The body is evaluated once per iteration, not once in total, because its value
                // depends on the stored element.
                var evaluableBody = Arguments.ElementAt(IndexOfBodyArgument).Evaluate();
                returnValue.Append(evaluableBody);
            }

            return returnValue.ToString();
        }
    }
}
