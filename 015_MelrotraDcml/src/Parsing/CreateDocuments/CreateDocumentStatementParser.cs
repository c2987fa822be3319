/*
 * Builds a CreateDocumentStatement by passing the same XML element and statement object through
 * each injected parsing step in turn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melrotra.Dcml.Instruction.CreateDocuments;

namespace Melrotra.Dcml.Parsing.CreateDocuments
{
    public class CreateDocumentStatementParser : ICreateDocumentStatementParser
    {
        readonly IEnumerable<IStatementParsingStep<IModifiableCreateDocumentStatement>> parsingSteps;

        public CreateDocumentStatementParser(IEnumerable<IStatementParsingStep<IModifiableCreateDocumentStatement>> parsingSteps)
        {
            // ToList enumerates the injected steps once, so each Parse runs the same step
            // instances in a fixed order.
            this.parsingSteps = parsingSteps.ToList();
        }

        public ICreateDocumentStatement Parse(XElement createDocumentElement, bool isCallFromEDCServer = false)
        {
            var createDocumentStatement = new CreateDocumentStatement();
            // The flag is set before any step runs, so steps can read it.
            createDocumentStatement.IsCallFromEDCServer = isCallFromEDCServer;
            foreach (var parsingStep in parsingSteps)
            {
                parsingStep.Parse(createDocumentElement, createDocumentStatement);
            }
            return createDocumentStatement;
        }
    }
}
