/*
 * Serializes the conditional mappings of one endpoint type into XML elements, with one element per
 * mapping. CreateElements keeps only the mappings whose runtime type is exactly this creator's
 * closed ConditionalMapping type, so mappings for other endpoint types pass through untouched. The
 * injected descriptor supplies the root element and every tag and attribute name.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class ConditionalDataEndpointMappingElementCreator<TDataEndpoint, TIdentifier, TDescriptor> : IConditionalDataEndpointMappingElementCreator
        where TDataEndpoint : DataEndpoint<TIdentifier>
        where TIdentifier : DataEndpointIdentifier
        where TDescriptor : IMappingInCustomXmlPartWriterDescriptor<TDataEndpoint, TIdentifier>
    {
        private readonly TDescriptor descriptor;

        public ConditionalDataEndpointMappingElementCreator(TDescriptor descriptor)
        {
            this.descriptor = descriptor;
        }

        public IEnumerable<XElement> CreateElements(IDataEndpointMappings mappings)
        {
            // Materialized into a list, so each call builds the elements once and returns them
            // eagerly.
            var xElements = new List<XElement>();
            var mappingsToDescribe = mappings.ConditionalMappings.OfType<ConditionalMapping<TDataEndpoint, TIdentifier>>();

            foreach (var mapping in mappingsToDescribe)
            {
                var xElement = CreateXmlElementFor(mapping);
                xElements.Add(xElement);
            }

            return xElements;
        }

        private XElement CreateXmlElementFor(ConditionalMapping<TDataEndpoint, TIdentifier> mapping)
        {
            // The descriptor builds the root element from the endpoint. The sequence number is
            // written as an attribute, so reading it back can restore execution order.
            var mappingXElement = descriptor.CreateXElement(mapping.DataEndpoint);
            mappingXElement.SetAttributeValue(descriptor.SequenceNumberAttributeName, mapping.SequenceNumber);

            var sourceXElement = new XElement(descriptor.SourceElementTag);
            // XElement.SetValue throws ArgumentNullException on null, so a mapping with a null
            // Source or Condition makes the whole CreateElements call fail.
            sourceXElement.SetValue(mapping.DataEndpoint.Source);
            var conditionXElement = new XElement(descriptor.ConditionElementTag);
            conditionXElement.SetValue(mapping.Condition);

            // Children are appended in this order: source first, then condition.
            mappingXElement.Add(sourceXElement, conditionXElement);

            return mappingXElement;
        }
    }
}
