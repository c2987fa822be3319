/*
 * Reads a statement's optional DocumentVariables element into DocumentVariable endpoints on the
 * statement. Each DocumentVariable child gives one variable, named by its Name text and valued by
 * its Text text. The list is collected in document order and set once.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.DataEndpoints.DocumentVariables;

namespace Melrotra.Dcml.DataEndpoints.DocumentVariables
{
    public class DocumentVariablesParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            var documentVariablesElement = statementElement.DocumentVariablesElement();
            // Without a DocumentVariables child the statement is left unchanged.
            if (documentVariablesElement == null)
            {
                return;
            }

            AddDocumentVariablesToStatement(statement, documentVariablesElement);
        }

        private static void AddDocumentVariablesToStatement(IModifiableStatement statement, XElement documentVariablesElement)
        {
            var documentVariables = new List<DocumentVariable>();
            foreach (XElement documentVariableElement in documentVariablesElement.DocumentVariableElements())
            {
                DocumentVariable documentVariable = ParseDocumentVariable(documentVariableElement);
                documentVariables.Add(documentVariable);
            }

            // An empty container still sets an empty list, and duplicate names are kept as given.
            statement.SetDataEndpoints(documentVariables);
        }

        private static DocumentVariable ParseDocumentVariable(XElement documentVariableElement)
        {
            // A missing Name or Text child throws a NullReferenceException, so none of this
            // statement's variables are set.
            return new DocumentVariable
                       (
                           name: documentVariableElement.NameElement().Value,
                           value: documentVariableElement.TextElement().Value
                       );
        }
    }
}
