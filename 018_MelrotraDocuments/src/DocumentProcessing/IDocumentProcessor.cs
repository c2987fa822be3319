/*
 * Processes one Aspose.Words document, driven by a statement and its metadata, and returns a
 * DocumentProcessorResult.
 */
using Aspose.Words;
using Appccelerate.IO;
using Melrotra.Documents.DataEndpoints.Mappings;
using Melrotra.Documents.Instruction;
using Melrotra.Languages;
using Melrotra.IO.PathResolving;
using Melrotra.Documents.MasterProperties;

namespace Melrotra.Documents.DocumentProcessing
{
  using System.Collections.Generic;

  public interface IDocumentProcessor
  {
    /// <summary>
    /// The first state is Optional, so callers may leave it out. The other arguments supply the
    /// solution's master properties, the language context, the environment folder, the smart
    /// content folders, custom shortcuts, and solution and page-select identification strings.
    /// </summary>
    DocumentProcessorResult Process(
      Document document,
      Optional<DocumentState> firstState,
      IStatement statement,
      StatementMetadata statementMetadata,
      IEnumerable<IMasterPropertySourceData> masterPropertiesOfSolution,
      ILanguageContext languageContext,
      IEnvironmentFolder environmentFolder,
      IReadOnlyList<AbsoluteFolderPath> smartContentFolders,
      CustomShortcuts customShortcuts,
      string solutionIdentification,
      string pageSelectIdentification);
  }
}
