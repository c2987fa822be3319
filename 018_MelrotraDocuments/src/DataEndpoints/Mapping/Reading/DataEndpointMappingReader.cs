/*
 * Returns the conditional mappings stored in a document. They come from the formulas custom XML
 * part when one exists, and from the legacy document configuration otherwise.
 */
namespace Melrotra.Documents.DataEndpoints.Mapping.Reading
{
    using System.Collections.Generic;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
    using Melrotra.Documents.DocumentStorage;

    public class DataEndpointMappingReader : IDataEndpointMappingReader
    {
        private readonly DataEndpointMappingsFromCustomXmlPartReader dataEndpointMappingsFromCustomXmlPartReader;
        private readonly IDocumentCustomXmlPartReader documentCustomXmlPartReader;
        private readonly LegacyDataEndpointMappingsFromDocumentConfigurationReader legacyDataEndpointMappingsDocumentConfigurationReader;

        public DataEndpointMappingReader(DataEndpointMappingsFromCustomXmlPartReader dataEndpointMappingsFromCustomXmlPartReader, IDocumentCustomXmlPartReader documentCustomXmlPartReader, LegacyDataEndpointMappingsFromDocumentConfigurationReader legacyDataEndpointMappingsDocumentConfigurationReader)
        {
            this.dataEndpointMappingsFromCustomXmlPartReader = dataEndpointMappingsFromCustomXmlPartReader;
            this.documentCustomXmlPartReader = documentCustomXmlPartReader;
            this.legacyDataEndpointMappingsDocumentConfigurationReader = legacyDataEndpointMappingsDocumentConfigurationReader;
        }

        public IReadOnlyCollection<ConditionalMapping> Read()
        {
            // Uses the same probe as DataEndpointMappingStorageConverter.Convert, so the store
            // chosen here matches the one that converter treats as already converted. When the
            // part loads, the legacy reader is not called at all.
            LoadCustomXmlPartResult result = this.documentCustomXmlPartReader.Load(FormulasNamespace.Uri);
            return result.Loaded ? this.dataEndpointMappingsFromCustomXmlPartReader.Read(result.Element) : this.legacyDataEndpointMappingsDocumentConfigurationReader.ReadDataEndpointMappings();
        }
    }
}
