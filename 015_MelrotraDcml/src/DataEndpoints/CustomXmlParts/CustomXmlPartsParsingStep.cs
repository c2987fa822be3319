/*
 * Reads a statement's optional CustomXmlParts element and sets one CustomXmlPart endpoint on the
 * statement per CustomXmlPart child. Each part is built from the text of its Namespace, XPath and
 * Value children, in document order.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.DataEndpoints.CustomXmlParts;

namespace Melrotra.Dcml.DataEndpoints.CustomXmlParts
{
    public class CustomXmlPartsParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            var customXmlPartsElement = statementElement.CustomXmlPartsElement();
            // No container means no call to SetDataEndpoints, so earlier endpoints on the
            // statement stay.
            if (customXmlPartsElement == null)
            {
                return;
            }

            AddCustomXmlPartsToStatement(statement, customXmlPartsElement);
        }

        private static void AddCustomXmlPartsToStatement(IModifiableStatement statement, XElement customXmlPartsElement)
        {
            var customXmlParts = new List<CustomXmlPart>();
            foreach (XElement customXmlPartElement in customXmlPartsElement.CustomXmlPartElements())
            {
                // All three children are required: any one missing throws a NullReferenceException
                // from .Value. An empty <Namespace/> gives an empty string, not null.
                var customXmlPart = new CustomXmlPart
                                        (
                                            namespaceName: customXmlPartElement.NamespaceElement().Value,
                                            xpathExpression: customXmlPartElement.XPathElement().Value,
                                            value: customXmlPartElement.ValueElement().Value
                                        );

                customXmlParts.Add(customXmlPart);
            }

            // Set once with the full list; an empty container gives an empty list.
            statement.SetDataEndpoints(customXmlParts);
        }
    }
}
