/*
 * Loads a Content using a list of smart content folders and returns a LoadSmartContentResult.
 */
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.SmartContents
{
  using System.Collections.Generic;
  using Appccelerate.IO;

  public interface ISmartContentsLoader
  {
    LoadSmartContentResult LoadContent(
      Content content,
      IReadOnlyList<AbsoluteFolderPath> smartContentFolders);
  }
}
