/*
 * Evaluates applicables across a whole Aspose.Words document that is passed in, with no result
 * returned.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentFunctions.Applying
{
  public interface IApplicableEvaluator
  {
    void EvaluateApplicables(Document document);
  }
}
