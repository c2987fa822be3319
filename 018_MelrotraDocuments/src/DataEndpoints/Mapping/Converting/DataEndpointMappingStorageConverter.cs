/*
 * Moves data endpoint mappings out of the legacy document configuration into the store the mapping
 * writer uses. Convert first probes for a custom XML part under FormulasNamespace.Uri, and only
 * when none loads does it read the legacy mappings and hand them to the writer.
 */
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
using Melrotra.Documents.DocumentStorage;

namespace Melrotra.Documents.DataEndpoints.Mapping.Converting
{
    public class DataEndpointMappingStorageConverter : IDataEndpointMappingStorageConverter
    {
        private readonly LegacyDataEndpointMappingsFromDocumentConfigurationReader legacyDataEndpointMappingsFromDocumentConfigurationReader;
        private readonly IDataEndpointMappingWriter dataEndpointMappingWriter;
        private readonly IDocumentCustomXmlPartReader documentCustomXmlPartReader;

        public DataEndpointMappingStorageConverter(LegacyDataEndpointMappingsFromDocumentConfigurationReader legacyDataEndpointMappingsFromDocumentConfigurationReader, IDataEndpointMappingWriter dataEndpointMappingWriter, IDocumentCustomXmlPartReader documentCustomXmlPartReader)
        {
            this.legacyDataEndpointMappingsFromDocumentConfigurationReader = legacyDataEndpointMappingsFromDocumentConfigurationReader;
            this.dataEndpointMappingWriter = dataEndpointMappingWriter;
            this.documentCustomXmlPartReader = documentCustomXmlPartReader;
        }

        public void Convert()
        {
            var result = this.documentCustomXmlPartReader.Load(FormulasNamespace.Uri);

            // if it can be loaded then it has been converted already
            if (result.Loaded)
            {
                // Returning here means no legacy mappings are read and nothing is written, so this
                // method never overwrites an existing formulas part.
                return;
            }

            // Load existing mappings
            DataEndpointMappings dataEndpointMappings = new DataEndpointMappings(this.legacyDataEndpointMappingsFromDocumentConfigurationReader.ReadDataEndpointMappings());

            // save to new place
            this.dataEndpointMappingWriter.Write(dataEndpointMappings);
        }
    }
}
