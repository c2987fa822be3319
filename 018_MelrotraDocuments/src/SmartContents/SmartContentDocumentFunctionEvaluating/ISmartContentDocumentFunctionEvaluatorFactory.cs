/*
 * Creates the smart content function evaluator from a function evaluator, a value context
 * modifier, a smart contents loader and a bookmark name generator. The loader is the type that
 * ISmartContentInserterFactory.CreateLoader returns, so a caller can build it there first.
 */
using Melrotra.Functions.Evaluating;
using Melrotra.Documents.DocumentFunctions.InsertContent;
using Melrotra.Documents.DocumentFunctions.Value;

namespace Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating
{
  public interface ISmartContentDocumentFunctionEvaluatorFactory
  {
    ISmartContentDocumentFunctionEvaluator Create(
      IFunctionEvaluator functionEvaluator,
      IValueEvaluableContextModifier valueEvaluableContextModifier,
      ISmartContentsLoader smartContentsLoader,
      IBookmarkNameGenerator bookmarkNameGenerator);
  }
}
