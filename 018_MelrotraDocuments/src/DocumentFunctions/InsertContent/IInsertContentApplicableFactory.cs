/*
 * Returns the IFunction that serves as the insert-content applicable.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
  public interface IInsertContentApplicableFactory
  {
    IFunction GetInsertContentApplicable();
  }
}
