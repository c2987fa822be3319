/*
 * Hands out the IFunction for XPath loop evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops
{
    public interface IXPathLoopEvaluableFactory
    {
        IFunction GetXPathLoopEvaluable();
    }
}
