using Melrotra.Documents.Instruction;

namespace Melrotra.Dcml.Instruction.CreateDocuments
{
    /// <summary>
    /// A <b>create document</b> instruction
    /// </summary>
    /// <seealso cref="T:Melrotra.Documents.Instruction.IStatement" />
    public interface ICreateDocumentStatement : IStatement
    {
        /// <summary>
        /// Gets the location of the template to be used.
        /// </summary>
        /// <value>
        /// The location of the template to be used.
        /// </value>
        string Template { get; }
    }
}
