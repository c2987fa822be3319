/*
 * Turns the mapping elements under a formulas element into typed conditional mappings, one mapping
 * per matching child element. The descriptor supplies the element and attribute names, the default
 * sequence number, and the factory that builds the data endpoint. Read finds the matches, and
 * CreateConditionalMapping assembles each mapping from its source, condition and sequence number.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    using System.Xml.Linq;

    public class ConditionalDataEndpointMappingReader<TDataEndpoint, TIdentifier, TDescriptor> : IConditionalDataEndpointMappingReader where TDataEndpoint : DataEndpoint<TIdentifier> where TIdentifier : DataEndpointIdentifier where TDescriptor : IMappingInCustomXmlPartReaderDescriptor<TDataEndpoint, TIdentifier>
    {
        private readonly TDescriptor descriptor;

        public ConditionalDataEndpointMappingReader(TDescriptor descriptor)
        {
            this.descriptor = descriptor;
        }

        public IReadOnlyCollection<ConditionalMapping> Read(XElement formulasElement)
        {
            var conditionalMappings = new List<ConditionalMapping<TDataEndpoint, TIdentifier>>();
            
            // Only direct children whose name equals descriptor.MappingElementTag are visited;
            // deeper descendants are ignored, and no matches gives an empty collection.
            foreach (var match in formulasElement.Elements(descriptor.MappingElementTag))
            {
                var conditionalMapping = CreateConditionalMapping(match);
                conditionalMappings.Add(conditionalMapping);
            }

            return conditionalMappings;
        }

        private ConditionalMapping<TDataEndpoint, TIdentifier> CreateConditionalMapping(XElement match)
        {
            // A missing source or condition child yields an empty string, so the endpoint factory
            // and the mapping never receive null here.
            var source = ReadElementValueDefaultStringEmpty(match, descriptor.SourceElementTag);
            var condition = ReadElementValueDefaultStringEmpty(match, descriptor.ConditionElementTag);
            var sequenceNumber = ReadSequenceNumberDefaultDescriptorDefault(match);

            // The descriptor gets the whole mapping element as well as the source text, so it can
            // read any further details it needs to build the endpoint.
            return new ConditionalMapping<TDataEndpoint, TIdentifier>(descriptor.CreateDataEndpoint(match, source), condition, sequenceNumber);
        }

        private static string ReadElementValueDefaultStringEmpty(XElement match, string elementTag)
        {
            var matchedElement = match.Element(elementTag);
            return matchedElement == null ? string.Empty : matchedElement.Value;
        }

        private int ReadSequenceNumberDefaultDescriptorDefault(XElement match)
        {
            // Without the attribute the descriptor's DefaultSequenceNumber is used; when present,
            // its value is read as an int.
            if (!match.ContainsAttributeWithName(descriptor.SequenceNumberAttributeName))
                return descriptor.DefaultSequenceNumber;

            return match.GetAttributeValueAsInt(descriptor.SequenceNumberAttributeName);
        }
    }
}
