/*
 * Hands out the IFunction for XPath loop value evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues
{
    public interface IXPathLoopValueEvaluableFactory
    {
        IFunction GetXPathLoopValueEvaluable();
    }
}
