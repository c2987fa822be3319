/*
 * Declares two factories that each return one IFunction: an insert-break evaluable and a
 * page-break constant.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
  public interface IInsertBreakEvaluableFactory
  {
    IFunction GetInsertBreakEvaluable();
  }

  public interface IPageBreakConstantEvaluableFactory
  {
    IFunction GetPageBreakConstant();
  }
}
