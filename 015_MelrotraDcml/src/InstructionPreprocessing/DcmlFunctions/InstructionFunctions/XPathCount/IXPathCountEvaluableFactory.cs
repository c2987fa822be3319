/*
 * Hands out the IFunction for XPath count evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount
{
    public interface IXPathCountEvaluableFactory
    {
        IFunction GetXPathCountEvaluable();
    }
}
