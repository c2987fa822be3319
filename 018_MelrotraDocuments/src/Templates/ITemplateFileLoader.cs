/*
 * Extracts one template file from an absolute location for a given language.
 */
using Appccelerate.IO;
using Melrotra.Languages;

namespace Melrotra.Documents.Templates
{
  public interface ITemplateFileLoader
  {
    IO.File ExtractTemplate(AbsoluteFilePath templateLocation, Language language);
  }
}
