/*
 * Supplies the function that evaluates custom XML part values.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.CustomXmlPart
{
    public interface ICustomXmlPartEvaluableFactory
    {
        IFunction GetCustomXmlPartEvaluable();
    }
}
