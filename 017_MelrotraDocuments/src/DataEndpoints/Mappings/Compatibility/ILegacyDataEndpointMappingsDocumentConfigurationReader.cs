/*
 * Reads conditional mappings from a configuration element that uses the legacy document
 * configuration layout.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings.Compatibility
{
    public interface ILegacyDataEndpointMappingsDocumentConfigurationReader
    {
        IReadOnlyCollection<ConditionalMapping> Read(XElement configurationElement);
    }
}
