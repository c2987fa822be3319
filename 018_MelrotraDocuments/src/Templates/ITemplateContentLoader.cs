/*
 * Describes extracted template content and the loader that produces it. Name and FilePath are
 * read-only, while the version, the files, the properties XML and the wizard steps can be set
 * after extraction. The loader offers both a plain extraction and a full extraction.
 */
using Appccelerate.IO;

namespace Melrotra.Documents.Templates
{
  using System.Collections.Generic;

  public interface ITemplateContent
  {
    string Name { get; }

    string FilePath { get; }

    string Version { get; set; }

    IO.File EmptyDoc { get; set; }

    System.Xml.Linq.XDocument Props { get; set; }

    IO.File TemplDot { get; set; }

    string DocumentWizardSteps { get; set; }

    IList<IO.File> OtherFiles { get; set; }
  }

  public interface ITemplateContentLoader
  {
    ITemplateContent ExtractTemplate(AbsoluteFilePath templateLocation);
    ITemplateContent ExtractFullTemplate(AbsoluteFilePath templateLocation);
  }
}
