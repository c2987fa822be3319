using System.Xml.Linq;
using Melrotra.Dcml.Instruction.CreateDocuments;

namespace Melrotra.Dcml.Parsing.CreateDocuments
{
    /// <summary>
    ///     A parser that parses a create document statement
    /// </summary>
    public interface ICreateDocumentStatementParser
    {
        /// <summary>
        ///     Parses the specified create document XML element.
        /// </summary>
        /// <param name="createDocumentElement">The create document XML element.</param>
        /// <param name="isCallFromEDCServer"> is call from EDC server.</param>
        /// <returns>The parsed <see cref="ICreateDocumentStatement"/></returns>
        ICreateDocumentStatement Parse(XElement createDocumentElement, bool isCallFromEDCServer = false);
    }
}
