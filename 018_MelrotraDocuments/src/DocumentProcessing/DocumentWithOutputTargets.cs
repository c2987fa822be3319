/*
 * Carries a processed Aspose document together with its view and output targets; all three are set
 * once in the constructor, and the targets sequence is kept as passed rather than copied.
 */
namespace Melrotra.Documents.DocumentProcessing
{
    using Melrotra.Documents.Instruction.OutputInstructions;
    using Melrotra.Documents.Views;
    using System.Collections.Generic;

    public class DocumentWithOutputTargets
    {
        public DocumentWithOutputTargets(Aspose.Words.Document document, View view, IEnumerable<OutputTarget> outputTargets)
        {
            this.Document = document;
            this.View = view;
            this.OutputTargets = outputTargets;
        }

        public Aspose.Words.Document Document { get; private set; }

        public View View { get; private set; }

        public IEnumerable<OutputTarget> OutputTargets { get; private set; }
    }
}
