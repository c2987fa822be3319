/*
 * Gathers the legacy conditional mappings that are stored in the document configuration rather
 * than in a custom XML part. The configuration is read once per call, and its root is passed to
 * each registered legacy reader in turn.
 */
using System.Collections.Generic;
using Melrotra.Documents.Pictures.DocumentConfigurations;

namespace Melrotra.Documents.DataEndpoints.Mappings.Compatibility
{
    public class LegacyDataEndpointMappingsFromDocumentConfigurationReader
    {
        private readonly IEnumerable<ILegacyDataEndpointMappingsDocumentConfigurationReader> documentConfigurationReaders;
        private readonly IDocumentConfigurationVariableReader documentConfigurationVariableReader;
        

        public LegacyDataEndpointMappingsFromDocumentConfigurationReader(IEnumerable<ILegacyDataEndpointMappingsDocumentConfigurationReader> documentConfigurationReaders, IDocumentConfigurationVariableReader documentConfigurationVariableReader)
        {
            this.documentConfigurationReaders = documentConfigurationReaders;
            this.documentConfigurationVariableReader = documentConfigurationVariableReader;
        }


        public virtual IReadOnlyCollection<ConditionalMapping> ReadDataEndpointMappings()
        {
            var mappings = new List<ConditionalMapping>();
            // The configuration is read once per call, and every reader gets the same Root, so the
            // readers do not trigger separate configuration reads.
            var configuration = documentConfigurationVariableReader.ReadConfiguration();

            foreach (ILegacyDataEndpointMappingsDocumentConfigurationReader documentConfigurationReader in documentConfigurationReaders)
            {
                IReadOnlyCollection<ConditionalMapping> dataEndpointMappings = documentConfigurationReader.Read(configuration.Root);
                // Results are concatenated in the enumeration order of the readers; with no
                // readers the result is an empty list rather than null.
                mappings.AddRange(dataEndpointMappings);
            }

            return mappings;
        }
    }
}
