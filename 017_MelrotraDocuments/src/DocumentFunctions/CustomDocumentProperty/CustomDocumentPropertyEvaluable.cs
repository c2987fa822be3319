/*
 * Resolves the function's single argument to a property name and returns what the custom document
 * property reader gives back for that name. The argument is evaluated only when Evaluate runs, so
 * any nested function inside it is resolved first.
 */
using System.Linq;
using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.CustomDocumentProperty
{
    public class CustomDocumentPropertyEvaluable : Function, IEvaluable
    {
        private const int IndexOfCustomDocumentPropertyArgument = 0;

        private readonly ICustomDocumentPropertyReader customDocumentPropertyReader;

        public CustomDocumentPropertyEvaluable(ICustomDocumentPropertyReader customDocumentPropertyReader)
        {
            this.customDocumentPropertyReader = customDocumentPropertyReader;
        }

        public string Evaluate()
        {
            var propertyName = EvaluateCustomDocumentPropertyArgument();
            return customDocumentPropertyReader.Read(propertyName);
        }

        private string EvaluateCustomDocumentPropertyArgument()
        {
            // ElementAt throws ArgumentOutOfRangeException if no argument was supplied.
            return Arguments.ElementAt(IndexOfCustomDocumentPropertyArgument).Evaluate();
        }
    }
}
