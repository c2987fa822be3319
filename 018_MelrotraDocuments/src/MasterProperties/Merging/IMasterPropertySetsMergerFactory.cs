/*
 * Returns a merger for master property sets; creating it takes no arguments.
 */
namespace Melrotra.Documents.MasterProperties.Merging
{
  public interface IMasterPropertySetsMergerFactory
  {
    IMasterPropertyMerger CreateMerger();
  }
}
