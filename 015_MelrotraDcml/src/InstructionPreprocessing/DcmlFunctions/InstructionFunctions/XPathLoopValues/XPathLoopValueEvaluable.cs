/*
 * Reads a value from the element a loop currently exposes. Argument 0 is the loop id, and argument
 * 1 is an XPath expression evaluated relative to that element rather than the whole data. When no
 * element is stored for the id, for example outside its loop, the result is an empty string.
 */
using System.Linq;

using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues
{
    public class XPathLoopValueEvaluable : Function, IEvaluable
    {
        private const int IndexOfLoopIdArgument = 0;
        private const int IndexOfXPathArgument = 1;

        private readonly ILoopData loopData;
        private readonly ValueXPathQuery valueXPathQuery;

        public XPathLoopValueEvaluable(ILoopData loopData, ValueXPathQuery valueXPathQuery)
        {
            this.loopData = loopData;
            this.valueXPathQuery = valueXPathQuery;
        }

        public string Evaluate()
        {
            string loopId = Arguments.ElementAt(IndexOfLoopIdArgument).Evaluate();
            string xpathExpression = Arguments.ElementAt(IndexOfXPathArgument).Evaluate();
            // This local shadows the field; this.loopData is the store that the loop fills.
            var loopData = this.loopData.GetDataForId(loopId);
            if(loopData == null)
            {
                return string.Empty;
            }

            return valueXPathQuery.Evaluate(loopData, xpathExpression);
        }
    }
}
