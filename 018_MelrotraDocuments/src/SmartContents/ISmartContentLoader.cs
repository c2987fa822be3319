/*
 * Loads one smart content from an absolute file path for a given Content and returns a
 * LoadSmartContentResult.
 */
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.SmartContents
{
  using Appccelerate.IO;

  public interface ISmartContentLoader
  {
    LoadSmartContentResult Load(
      AbsoluteFilePath smartContentPath,
      Content content);
  }
}
