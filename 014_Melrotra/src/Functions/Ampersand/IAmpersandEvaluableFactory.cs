/*
 * Factory contract that yields the IFunction used for the ampersand operator.
 */
namespace Melrotra.Functions.Ampersand
{
    public interface IAmpersandEvaluableFactory
    {
        IFunction GetAmpersandOperator();
    }
}
