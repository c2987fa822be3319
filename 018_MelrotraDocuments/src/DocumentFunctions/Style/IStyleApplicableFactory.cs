/*
 * Returns the IFunction that serves as the style applicable.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Style
{
  public interface IStyleApplicableFactory
  {
    IFunction GetStyleApplicable();
  }
}
