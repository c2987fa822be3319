/*
 * Gives a mapping reader, for one endpoint type, the tag and attribute names and the default
 * sequence number it needs. It also builds that type's data endpoint from a mapping element and
 * its source text.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IMappingInCustomXmlPartReaderDescriptor<out TDataEndpoint, TIdentifier> where TDataEndpoint : DataEndpoint<TIdentifier> where TIdentifier : DataEndpointIdentifier
    {
        string MappingElementTag { get; }
        string SourceElementTag { get; }
        string ConditionElementTag { get; }
        string SequenceNumberAttributeName { get; }
        int DefaultSequenceNumber { get; }
        TDataEndpoint CreateDataEndpoint(XElement element, string source);
    }
}
