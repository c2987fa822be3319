using System.Collections.Generic;
using Melrotra.Documents;
using Melrotra.Dcml.Instruction.EditDocuments;
using Melrotra.Documents.MasterProperties;

namespace Melrotra.Dcml.Editing
{
    /// <summary>
    /// Edits a document in context of an instruction
    /// </summary>
    public interface IDocumentEditor
    {
        /// <summary>
        /// Edits a document.
        /// </summary>
        /// <param name="statementMetadata">The metadata of the <b>edit document</b> instruction.</param>
        /// <param name="editDocumentStatement">The <b>edit document</b> instruction.</param>
        /// <param name="masterPropertiesOfSolution">The master properties of the solution, specified in the preprocess phase.</param>
        void EditDocument(
            StatementMetadata statementMetadata,
            IEditDocumentStatement editDocumentStatement,
            IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution);
    }
}
