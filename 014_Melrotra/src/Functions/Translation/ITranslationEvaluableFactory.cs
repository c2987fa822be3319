/*
 * Factory whose one method returns the translate evaluable as an IFunction.
 */
namespace Melrotra.Functions.Translation
{
    public interface ITranslationEvaluableFactory
    {
        IFunction GetTranslateEvaluable();
    }
}
