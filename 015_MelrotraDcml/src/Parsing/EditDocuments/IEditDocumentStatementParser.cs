using System.Xml.Linq;
using Melrotra.Dcml.Instruction.EditDocuments;

namespace Melrotra.Dcml.Parsing.EditDocuments
{
    /// <summary>
    ///     A parser that parses an edit document statement
    /// </summary>
    public interface IEditDocumentStatementParser
    {
        /// <summary>
        ///     Parses the specified edit document XML element.
        /// </summary>
        /// <param name="editDocumentElement">The edit document XML element.</param>
        /// <returns>The parsed <see cref="IModifiableEditDocumentStatement" /></returns>
        IModifiableEditDocumentStatement Parse(XElement editDocumentElement);
    }
}
