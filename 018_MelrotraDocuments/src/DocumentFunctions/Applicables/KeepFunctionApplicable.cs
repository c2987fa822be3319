/*
 * Wraps a run's text in function markup in place. The position node must be a Run, or the cast
 * throws an InvalidCastException.
 */
using Aspose.Words;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public class KeepFunctionApplicable : IApplicable
    {
        public void ApplyAt(Node position)
        {
            var textPosition = (Run)position;

            textPosition.Text = textPosition.Text.EncapsulateWithFunctionMarkup();
        }
    }
}
