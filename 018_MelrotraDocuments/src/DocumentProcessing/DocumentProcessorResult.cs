/*
 * Collects processed documents, each paired with its view and output targets, in the order they
 * are added.
 */
using System.Collections.Generic;
using Aspose.Words;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Documents.Views;

namespace Melrotra.Documents.DocumentProcessing
{
    public class DocumentProcessorResult
    {
        private readonly List<DocumentWithOutputTargets> documentWithOutputTargets;

        public DocumentProcessorResult()
        {
            documentWithOutputTargets = new List<DocumentWithOutputTargets>();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers can read or change what
        /// AddDocumentWithOutput has added.
        /// </summary>
        public virtual List<DocumentWithOutputTargets> DocumentWithOutputTargets
        {
            get { return documentWithOutputTargets; }
        }

        /// <summary>
        /// Adds through the virtual property, so an override of that property receives the new
        /// entry.
        /// </summary>
        public virtual void AddDocumentWithOutput(Document document, View view, IEnumerable<OutputTarget> outputTargets)
        {
            DocumentWithOutputTargets.Add(new DocumentWithOutputTargets(document, view, outputTargets));
        }
    }
}
