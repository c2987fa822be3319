/*
 * Turns a statement's optional BuiltInDocumentProperties element into built-in document property
 * endpoints on the statement. Parse looks up the container and returns when it is absent.
 * Otherwise each BuiltInDocumentProperty child becomes one property, with its Name text as name
 * and its Text text as value. The whole list is handed to SetDataEndpoints in one call.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Dcml.Parsing;

namespace Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties
{
    public class BuiltInDocumentPropertiesParsingStep : IStatementParsingStep<Instruction.IModifiableStatement>
    {
        public void Parse(XElement statementElement, Instruction.IModifiableStatement statement)
        {
            var builtInDocumentPropertiesElement = statementElement.BuiltInDocumentPropertiesElement();
            // Absent container means the statement keeps whatever endpoints it had, since
            // SetDataEndpoints is skipped.
            if (builtInDocumentPropertiesElement == null)
            {
                return;
            }

            AddBuiltInDocumentPropertyToInstruction(statement, builtInDocumentPropertiesElement);
        }

        private static void AddBuiltInDocumentPropertyToInstruction(Instruction.IModifiableStatement statement, XElement builtInDocumentPropertiesElement)
        {
            var builtInDocumentProperties = new List<Documents.DataEndpoints.BuiltInDocumentProperties.BuiltInDocumentProperty>();
            foreach (XElement builtInDocumentPropertyElement in builtInDocumentPropertiesElement.BuiltInDocumentPropertyElements())
            {
                var builtInDocumentProperty = ParseBuiltInDocumentProperty(builtInDocumentPropertyElement);

                builtInDocumentProperties.Add(builtInDocumentProperty);
            }

            // Receives the list in document order. Duplicate names are passed through as they
            // appear, and an empty container yields an empty list.
            statement.SetDataEndpoints(builtInDocumentProperties);
        }

        private static Documents.DataEndpoints.BuiltInDocumentProperties.BuiltInDocumentProperty ParseBuiltInDocumentProperty(XElement builtInDocumentPropertyElement)
        {
            // A missing Name or Text child throws a NullReferenceException from .Value. Text is
            // taken as-is, so <Text> 5 </Text> keeps its spaces.
            return new Documents.DataEndpoints.BuiltInDocumentProperties.BuiltInDocumentProperty
                (
                    name: builtInDocumentPropertyElement.NameElement().Value,
                    value: builtInDocumentPropertyElement.TextElement().Value
                );
        }

    }
}
