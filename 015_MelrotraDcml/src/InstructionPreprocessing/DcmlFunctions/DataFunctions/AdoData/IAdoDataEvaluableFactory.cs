/*
 * Hands out the IFunction for ADO data evaluation; the call takes no inputs.
 */
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    public interface IAdoDataEvaluableFactory
    {
        IFunction GetAdoDataEvaluable();
    }
}
