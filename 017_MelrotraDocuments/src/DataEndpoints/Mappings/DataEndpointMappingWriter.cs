/*
 * Serialises data endpoint mappings into a single Formulas element and stores it as a custom XML
 * part of the document. Each registered element creator contributes the elements for its own kind
 * of mapping from the same mappings object.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Documents.DocumentStorage;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class DataEndpointMappingWriter : IDataEndpointMappingWriter
    {
        private readonly IEnumerable<IConditionalDataEndpointMappingElementCreator> dataEndpointMappingCreators;
        private readonly IDocumentCustomXmlPartWriter documentCustomXmlPartWriter;

        public DataEndpointMappingWriter(IEnumerable<IConditionalDataEndpointMappingElementCreator> dataEndpointMappingCreators, IDocumentCustomXmlPartWriter documentCustomXmlPartWriter)
        {
            this.dataEndpointMappingCreators = dataEndpointMappingCreators;
            this.documentCustomXmlPartWriter = documentCustomXmlPartWriter;
        }

        public void Write(IDataEndpointMappings mappings)
        {
            // All creators write into this one root element, so the stored part holds every kind
            // of mapping side by side.
            var formulasElement = new XElement("Formulas");
            
            foreach (IConditionalDataEndpointMappingElementCreator dataEndpointMappingCreator in dataEndpointMappingCreators)
            {
                IEnumerable<XElement> dataEndpointMappingElements = dataEndpointMappingCreator.CreateElements(mappings);
                // XElement.Add with a sequence adds each element as a separate child, appended in
                // creator order; a creator that returns nothing adds no children.
                formulasElement.Add(dataEndpointMappingElements);
            }

            // Stored under the namespace that the mapping readers look for.
            documentCustomXmlPartWriter.Store(formulasElement, FormulasNamespace.Uri);
        }
    }
}
