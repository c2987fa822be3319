/*
 * Hands out the IFunction for XPath value evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues
{
    public interface IXPathValueEvaluableFactory
    {
        IFunction GetXPathValueEvaluable();
    }
}
