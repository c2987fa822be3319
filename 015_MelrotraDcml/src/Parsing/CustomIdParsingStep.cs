/*
 * Reads the statement element's custom id attribute and stores it on the statement, as a set
 * optional or as not set when the attribute is null or empty.
 */
using System.Xml.Linq;
using Melrotra.Dcml.Instruction;

namespace Melrotra.Dcml.Parsing
{
    public class CustomIdParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            var customIdString = statementElement.CustomIdAttribute();
            statement.CustomId = string.IsNullOrEmpty(customIdString) ? Optional<string>.CreateNotSet() : Optional<string>.CreateSet(customIdString);
        }
    }
}
