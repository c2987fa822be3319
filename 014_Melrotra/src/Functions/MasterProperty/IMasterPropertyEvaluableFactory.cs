/*
 * Factory that returns the master property value evaluable as an IFunction.
 */
namespace Melrotra.Functions.MasterProperty
{
    public interface IMasterPropertyEvaluableFactory
    {
        IFunction GetMasterPropertyValueEvaluable();
    }
}
