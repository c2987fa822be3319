/*
 * Contract for anything that produces a string result when evaluated.
 */
namespace Melrotra.Functions
{
    public interface IEvaluable
    {
        string Evaluate();
    }
}
