/*
 * Declares a conversion with no arguments and no result, so it works on state the implementation
 * already holds.
 */
namespace Melrotra.Documents.DataEndpoints.Mapping.Converting
{
  public interface IDataEndpointMappingStorageConverter
  {
    void Convert();
  }
}
