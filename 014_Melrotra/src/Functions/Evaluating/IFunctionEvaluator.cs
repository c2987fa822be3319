/*
 * Evaluates the text of one document function to a string result.
 */
namespace Melrotra.Functions.Evaluating
{
    public interface IFunctionEvaluator
    {
        string Evaluate(string documentFunction);
    }
}
