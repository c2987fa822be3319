/*
 * Loads templates in several ways: a document for a language from the given template folders,
 * template content by path or by source with folders, every template with a given extension, and
 * the absolute location of a template file name.
 */
using Appccelerate.IO;
using Aspose.Words;
using Melrotra.Languages;

namespace Melrotra.Documents.Templates.Loading
{
  using System.Collections.Generic;

  public interface ITemplateLoader
  {
    Document Load(string templateSource, Language language, IReadOnlyList<AbsoluteFolderPath> templateFolders);

    ITemplateContent LoadTemplate(string templatePath);

    /// <summary>
    /// This overload adds the template folders, whereas the one above takes only a path string.
    /// </summary>
    ITemplateContent LoadTemplate(
      string templateSource,
      IReadOnlyList<AbsoluteFolderPath> templateFolders);

    IEnumerable<ITemplateContent> LoadTemplatesByExtension(
      string templateExtension,
      IReadOnlyList<AbsoluteFolderPath> templateFolders);

    AbsoluteFilePath LoadTemplateFileLocation(
      string templateFileName,
      IReadOnlyList<AbsoluteFolderPath> templateFolders);
  }
}
