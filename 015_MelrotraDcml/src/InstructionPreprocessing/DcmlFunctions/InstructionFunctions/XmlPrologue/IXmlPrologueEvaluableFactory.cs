/*
 * Hands out the IFunction for XML prologue evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue
{
    public interface IXmlPrologueEvaluableFactory
    {
        IFunction GetXmlPrologueEvaluable();
    }
}
