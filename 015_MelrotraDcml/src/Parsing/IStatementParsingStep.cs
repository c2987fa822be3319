using System.Xml.Linq;
using Melrotra.Dcml.Instruction;

namespace Melrotra.Dcml.Parsing
{
    /// <summary>
    /// A statement parsing step
    /// </summary>
    public interface IStatementParsingStep<in T>
        where T : IModifiableStatement
    {
        /// <summary>
        /// Parses the specified element.
        /// </summary>
        /// <param name="statementElement">The element.</param>
        /// <param name="statement">The statement.</param>
        void Parse(XElement statementElement, T statement);
    }
}
