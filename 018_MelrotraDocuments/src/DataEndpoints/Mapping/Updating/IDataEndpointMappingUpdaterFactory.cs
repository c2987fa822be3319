/*
 * Creates a mapping updater from a wrapped document and the collaborators it works with: a text
 * function replacer, the active master property set, a path resolver, a rich text content loader
 * and statement metadata. All of these are supplied on each call, so one factory can build
 * updaters for different documents.
 */
using Aspose.Words;
using Melrotra.Functions.Replacing;
using Melrotra.MasterProperties;
using Melrotra.Documents.SectionFormats;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Documents.Views;
using Melrotra.Documents.DataEndpoints.RichTextContentControls.Mapping.RichTextContentInDocument.Loading;

namespace Melrotra.Documents.DataEndpoints.Mapping.Updating
{
  using Melrotra.Documents.DataEndpoints.Mappings;

  public interface IDataEndpointMappingUpdaterFactory
  {
    /// <summary>
    /// The section format and active view contexts passed here are the modifiable interface types,
    /// so the updater receives write access to them.
    /// </summary>
    IDataEndpointMappingUpdater
      Create(
        RuntimeContainerDependency<Document> document,
        ITextFunctionReplacer textFunctionReplacer,
        IActiveMasterPropertySet activeMasterPropertySet,
        IModifiableSectionFormatContext sectionFormatContext,
        IPathResolver pathResolver,
        IModifiableActiveViewContext activeViewContext,
        IRichTextContentInDocumentLoader richTextContentInDocumentLoader,
        StatementMetadata statementMetadata);
  }
}
