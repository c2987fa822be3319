/*
 * Builds a mapping reader bound to one Aspose.Words document, which is passed in wrapped in
 * RuntimeContainerDependency.
 */
using Aspose.Words;

namespace Melrotra.Documents.DataEndpoints.Mapping.Reading
{
  public interface IDataEndpointMappingReaderFactory
  {
    IDataEndpointMappingReader Create(RuntimeContainerDependency<Document> document);
  }
}
