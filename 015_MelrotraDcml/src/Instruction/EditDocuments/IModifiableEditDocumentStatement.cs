using Appccelerate.IO;

namespace Melrotra.Dcml.Instruction.EditDocuments
{
    /// <summary>
    ///     A modifiable edit document instruction
    /// </summary>
    /// <seealso cref="T:Melrotra.Dcml.Instruction.IModifiableStatement" />
    public interface IModifiableEditDocumentStatement : IModifiableStatement
    {
        /// <summary>
        ///     Gets/sets the document to edit.
        /// </summary>
        /// <value>
        ///     The document to edit.
        /// </value>
        ShortcutPath DocumentToEdit { get; set; }

        /// <summary>
        ///     Returns itself (readonly).
        /// </summary>
        IEditDocumentStatement AsReadOnly();
    }
}
