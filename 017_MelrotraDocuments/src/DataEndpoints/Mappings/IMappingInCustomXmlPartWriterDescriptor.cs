/*
 * Writer counterpart of the reader descriptor, which turns a data endpoint into an XElement.
 * Unlike the reader, it declares no mapping element tag and no default sequence number.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public interface IMappingInCustomXmlPartWriterDescriptor<in TDataEndpoint, TIdentifier> where TDataEndpoint : DataEndpoint<TIdentifier> where TIdentifier : DataEndpointIdentifier
    {
        string SourceElementTag { get; }
        string ConditionElementTag { get; }
        string SequenceNumberAttributeName { get; }
        XElement CreateXElement(TDataEndpoint dataEndpoint);
    }
}
