namespace Melrotra.Dcml.Instruction.CreateDocuments
{
    /// <summary>
    /// A modifiable create document instruction
    /// </summary>
    /// <seealso cref="IModifiableStatement" />
    public interface IModifiableCreateDocumentStatement : IModifiableStatement
    {
        /// <summary>
        /// Sets the location of the template to be used.
        /// </summary>
        /// <value>
        /// The location of the template to be used.
        /// </value>
        string Template { set; }

        /// <summary>
        /// Gets/sets a value indicating whether this instance is call from EDC server.
        /// </summary>
        bool IsCallFromEDCServer { get; set; }
    }
}
