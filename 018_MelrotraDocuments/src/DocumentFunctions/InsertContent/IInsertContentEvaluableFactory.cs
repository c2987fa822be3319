/*
 * Returns the IFunction that serves as the insert-content evaluable.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
  public interface IInsertContentEvaluableFactory
  {
    IFunction GetInsertContentEvaluable();
  }
}
