/*
 * Loads template contents for smart contents in several ways: one by path string, many from a list
 * of template folders, or by extracting either the content or the full content from an absolute
 * file location.
 */
using Appccelerate.IO;
using Melrotra.Documents.Templates;

namespace Melrotra.Documents.SmartContents.Loading
{
  using System.Collections.Generic;

  public interface ISmartContentFileLoader
  {
    ITemplateContent LoadContent(
      string contentPath);

    IEnumerable<ITemplateContent> LoadContents(
      IReadOnlyList<AbsoluteFolderPath> templateFolders);

    ITemplateContent ExtractContent(AbsoluteFilePath templateLocation);

    ITemplateContent ExtractFullContent(AbsoluteFilePath templateLocation);
  }
}
