/*
 * Builds the document function evaluator. It takes the document, document state and output type,
 * each wrapped in RuntimeContainerDependency, along with active master properties, language,
 * translator and value contexts. The view and section orientation contexts are the non-modifiable
 * interface types, unlike the modifiable ones the mapping updater factory takes, and a section
 * page size context is supplied as well.
 */
using Aspose.Words;
using Melrotra.MasterProperties;
using Melrotra.Languages;
using Melrotra.Translations;
using Melrotra.Functions.Evaluating;
using Melrotra.Documents.SectionFormats;

namespace Melrotra.Documents.DocumentFunctions.Evaluating
{
  using Melrotra.Documents.DataEndpoints.Mappings;
  using Melrotra.Documents.DocumentFunctions.Value;
  using Melrotra.Documents.Views;

  public interface IDocumentFunctionEvaluatorFactory
  {
    IFunctionEvaluator
      Create(
        RuntimeContainerDependency<Document> document,
        IActiveMasterProperties activeMasterProperties,
        RuntimeContainerDependency<DocumentState> documentState,
        RuntimeContainerDependency<OutputType> runtimeOutputType,
        ILanguageContext languageContext,
        ITranslator translator,
        IValueEvaluableContext valueEvaluableContext,
        IActiveViewContext activeViewContext,
        ISectionOrientationContext sectionFormatContext,
        ISectionPageSizeContext sectionPageSizeContext);
  }
}
