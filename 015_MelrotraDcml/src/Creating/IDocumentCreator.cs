using System.Collections.Generic;
using Melrotra.Documents;
using Melrotra.Dcml.Instruction.CreateDocuments;
using Melrotra.Documents.MasterProperties;

namespace Melrotra.Dcml.Creating
{
    /// <summary>
    /// Creates a document
    /// </summary>
    public interface IDocumentCreator
    {
        /// <summary>
        /// Creates a document.
        /// </summary>
        /// <param name="statementMetadata">The metadata of the <b>create document</b> instruction.</param>
        /// <param name="createDocumentStatement">The <b>create document</b> instruction.</param>
        /// <param name="masterPropertiesOfSolution">The master properties of the solution, specified in the preprocess phase.</param>
        void CreateDocument(StatementMetadata statementMetadata, ICreateDocumentStatement createDocumentStatement, IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution);
    }
}
