/*
 * Reads every kind of conditional mapping from one mappings XML element by asking each registered
 * reader in turn and merging their results.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class DataEndpointMappingsFromCustomXmlPartReader
    {
        private readonly IEnumerable<IConditionalDataEndpointMappingReader> conditionalDataEndpointMappingReaders;

        public DataEndpointMappingsFromCustomXmlPartReader(IEnumerable<IConditionalDataEndpointMappingReader> conditionalDataEndpointMappingReaders)
        {
            this.conditionalDataEndpointMappingReaders = conditionalDataEndpointMappingReaders;
        }

        public virtual IReadOnlyCollection<ConditionalMapping> Read(XElement mappingsXml)
        {
            var conditionalMappings = new List<ConditionalMapping>();

            foreach (var conditionalDataEndpointMappingReader in conditionalDataEndpointMappingReaders)
            {
                // Every reader receives the same element and picks out only the children it
                // recognises, so one document can mix several mapping types.
                IReadOnlyCollection<ConditionalMapping> readMappings = conditionalDataEndpointMappingReader.Read(mappingsXml);
                conditionalMappings.AddRange(readMappings);
            }

            return conditionalMappings;
        }
    }
}
