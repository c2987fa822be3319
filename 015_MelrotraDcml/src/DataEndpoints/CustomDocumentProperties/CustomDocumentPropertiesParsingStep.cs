/*
 * Turns a statement's optional CustomDocumentProperties element into custom document property
 * endpoints on the statement. Parse returns early when the container is missing. Otherwise each
 * CustomDocumentProperty child is read into a property from its Name and Text children. The
 * collected list goes to SetDataEndpoints once, in document order.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Dcml.Parsing;

namespace Melrotra.Dcml.DataEndpoints.CustomDocumentProperties
{
    public class CustomDocumentPropertiesParsingStep : IStatementParsingStep<Instruction.IModifiableStatement>
    {
        public void Parse(XElement statementElement, Instruction.IModifiableStatement statement)
        {
            var customDocumentPropertiesElement = statementElement.CustomDocumentPropertiesElement();
            // A missing container leaves the statement as it was; no empty list is set.
            if (customDocumentPropertiesElement == null)
            {
                return;
            }

            AddCustomDocumentPropertiesToStatement(statement, customDocumentPropertiesElement);
        }

        private static void AddCustomDocumentPropertiesToStatement(Instruction.IModifiableStatement statement, XElement customDocumentPropertiesElement)
        {
            var customDocumentProperties = new List<Documents.DataEndpoints.CustomDocumentProperties.CustomDocumentProperty>();
            foreach (XElement customDocumentPropertyElement in customDocumentPropertiesElement.CustomDocumentPropertyElements())
            {
                var customDocumentProperty = ParseCustomDocumentProperty(customDocumentPropertyElement);

                customDocumentProperties.Add(customDocumentProperty);
            }

            // An empty CustomDocumentProperties element still calls this with an empty list.
            statement.SetDataEndpoints(customDocumentProperties);
        }

        private static Documents.DataEndpoints.CustomDocumentProperties.CustomDocumentProperty ParseCustomDocumentProperty(XElement customDocumentPropertyElement)
        {
            // .Value on a missing Name or Text child throws a NullReferenceException, aborting the
            // whole step before SetDataEndpoints runs.
            return new Documents.DataEndpoints.CustomDocumentProperties.CustomDocumentProperty
                (
                    name: customDocumentPropertyElement.NameElement().Value,
                    value: customDocumentPropertyElement.TextElement().Value
                );
        }
    }
}
