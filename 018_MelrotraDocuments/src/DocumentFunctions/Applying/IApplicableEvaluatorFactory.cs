/*
 * Hands out two applicable evaluators: one for documents, and one for smart content that takes an
 * ISmartContentGatherer to collect Content items.
 */
namespace Melrotra.Documents.DocumentFunctions.Applying
{
  using Melrotra.Documents.DocumentFunctions.InsertContent;

  public interface IApplicableEvaluatorFactory
  {
    IApplicableEvaluator GetDocumentApplicableEvaluator();

    IApplicableEvaluator GetSmartContentApplicableEvaluator(ISmartContentGatherer gatherer);
  }
}
