using Appccelerate.IO;
using Melrotra.Documents.Instruction;

namespace Melrotra.Dcml.Instruction.EditDocuments
{
    /// <summary>
    ///     Read only version of <see cref="IModifiableEditDocumentStatement" />
    /// </summary>
    /// <seealso cref="T:Melrotra.Documents.Instruction.IStatement" />
    public interface IEditDocumentStatement : IStatement
    {
        /// <summary>
        ///     Gets the document to edit.
        /// </summary>
        /// <value>
        ///     The document to edit.
        /// </value>
        ShortcutPath DocumentToEdit { get; }
    }
}
