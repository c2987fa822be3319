/*
 * Returns the IFunction that serves as the style evaluable.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Style
{
  public interface IStyleEvaluableFactory
  {
    IFunction GetStyleEvaluable();
  }
}
