/*
 * Gives the string "true" or "false" for whether the document is being output and, when an output
 * type argument is given, whether it matches the current output type. Both checks read their
 * runtime container dependencies each time Evaluate runs, not at construction.
 */
using System.Linq;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.OnOutput
{
    public class OnOutputEvaluable : Function, IEvaluable
    {
        private const int IndexOfOutputTypeArgument = 0;

        private readonly RuntimeContainerDependency<DocumentState> documentState;
        private readonly RuntimeContainerDependency<OutputType> outputType;

        public OnOutputEvaluable(RuntimeContainerDependency<DocumentState> documentState, RuntimeContainerDependency<OutputType> outputType)
        {
            this.documentState = documentState;
            this.outputType = outputType;
        }

        public string Evaluate()
        {
            // State is checked first, so outside output the answer is "false" even when the type
            // argument would match.
            if (!DoesDocumentStateMatch())
            {
                return "false";
            }

            // Called with no arguments, the function is true for any output type.
            if (IgnoreOutputType())
            {
                return "true";
            }

            if (!DoesOutputTypeMatch())
            {
                return "false";
            }

            return "true";
        }

        private bool IgnoreOutputType()
        {
            return !Arguments.Any();
        }

        private bool DoesDocumentStateMatch()
        {
            return documentState.Value.Equals(DocumentState.Output);
        }

        private bool DoesOutputTypeMatch()
        {
            // The argument's string result is cast to OutputType, which relies on an explicit
            // conversion from string, and is then compared with the current type.
            return ((OutputType) Arguments.ElementAt(IndexOfOutputTypeArgument).Evaluate()).Equals(outputType.Value);
        }
    }
}
