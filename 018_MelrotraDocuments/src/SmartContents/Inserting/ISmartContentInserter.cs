/*
 * Inserts a read-only collection of smart contents; the flag defaults to false when callers leave
 * it out.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.SmartContents.Inserting
{
  public interface ISmartContentInserter
  {
    void InsertContents(IReadOnlyCollection<SmartContentData> contents,
                        bool isCalledFromSmartTemplateUpdater = false);
  }
}
