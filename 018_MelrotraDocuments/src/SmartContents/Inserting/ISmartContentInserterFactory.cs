/*
 * Creates smart content inserters and loaders from separate sets of dependencies. An inserter
 * needs a function evaluator, a value context modifier, a language context and a wrapped document,
 * while a loader needs a language context, a path resolver and statement metadata. The language
 * context is the only dependency both take.
 */
using Melrotra.Functions.Evaluating;
using Melrotra.Documents.DocumentFunctions.Value;
using Melrotra.Languages;
using Aspose.Words;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.Documents.SmartContents.Inserting
{
  public interface ISmartContentInserterFactory
  {
    ISmartContentInserter
      CreateInserter(
        IFunctionEvaluator functionEvaluator,
        IValueEvaluableContextModifier valueEvaluableContextModifier,
        ILanguageContext languageContext,
        RuntimeContainerDependency<Document> document);

    ISmartContentsLoader CreateLoader(
      ILanguageContext languageContext,
      IPathResolver pathResolver,
      StatementMetadata statementMetadata);
  }
}
