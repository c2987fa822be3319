/*
 * Builds an EditDocumentStatement by running each injected parsing step on the same XML element
 * and statement. It returns the statement through its modifiable interface, so callers can still
 * change it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Dcml.Instruction.EditDocuments;

namespace Melrotra.Dcml.Parsing.EditDocuments
{
    public class EditDocumentStatementParser : IEditDocumentStatementParser
    {
        readonly IEnumerable<IStatementParsingStep<IModifiableEditDocumentStatement>> statementParsingSteps;
        public EditDocumentStatementParser(IEnumerable<IStatementParsingStep<IModifiableEditDocumentStatement>> statementParsingSteps)
        {
            // The steps are copied into a list once, which keeps their order for every Parse call.
            this.statementParsingSteps = statementParsingSteps.ToList();
        }

        public IModifiableEditDocumentStatement Parse(XElement editDocumentElement)
        {
            var editDocumentStatement = new EditDocumentStatement();
            foreach (var parsingStep in statementParsingSteps)
            {
                parsingStep.Parse(editDocumentElement, editDocumentStatement);
            }
            return editDocumentStatement;
        }
    }
}
