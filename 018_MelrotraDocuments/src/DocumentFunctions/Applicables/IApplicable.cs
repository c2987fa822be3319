/*
 * Applies an effect at a given Aspose.Words node, which marks the position in the document tree.
 */
using Aspose.Words;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
  public interface IApplicable
  {
    void ApplyAt(Node position);
  }
}
