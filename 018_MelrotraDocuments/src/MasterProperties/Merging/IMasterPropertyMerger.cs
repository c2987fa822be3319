/*
 * Merges a source sequence of master property sets into a target sequence and returns the merged
 * result as a sequence.
 */
using System.Collections.Generic;
using Melrotra.MasterProperties;

namespace Melrotra.Documents.MasterProperties.Merging
{
  public interface IMasterPropertyMerger
  {
    IEnumerable<MasterPropertySet> Merge(
      IEnumerable<MasterPropertySet> mergeSource,
      IEnumerable<MasterPropertySet> mergeTarget);
  }
}
