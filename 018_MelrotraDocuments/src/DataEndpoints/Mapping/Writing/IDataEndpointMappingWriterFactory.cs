/*
 * Builds a mapping writer bound to one Aspose.Words document, which is passed in wrapped in
 * RuntimeContainerDependency.
 */
using Aspose.Words;

namespace Melrotra.Documents.DataEndpoints.Mapping.Writing
{
  using Melrotra.Documents.DataEndpoints.Mappings;

  public interface IDataEndpointMappingWriterFactory
  {
    IDataEndpointMappingWriter Create(RuntimeContainerDependency<Document> document);
  }
}
