namespace Melrotra.Functions.Unknown
{
    public interface IUnknownEvaluableFactory
    {
        // The parameter name must stay as it is: the factory hands it on to UnknownEvaluable by name.
        IEvaluable GetUnknownEvaluable(string unknownEvaluableName);
    }
}
