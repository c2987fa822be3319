/*
 * Replaces one prepared function run with the evaluated value of its function. The function text
 * is evaluated, a DocumentBuilder writes the result at that run's position, and the marker run is
 * then removed.
 */
using Aspose.Words;
using Melrotra.Functions.Evaluating;


namespace Melrotra.Documents.ContentDocumentFunctions
{
  public class EvaluatedDocumentFunctionWriter
  {
    private readonly IFunctionEvaluator functionEvaluator;

    public EvaluatedDocumentFunctionWriter(IFunctionEvaluator functionEvaluator)
    {
      this.functionEvaluator = functionEvaluator;
    }

    public virtual void Write(Document asposeDocument, FunctionWithInsertionPosition functionWithInsertionInDocument)
    {
      var evaluatedValue = functionEvaluator.Evaluate(functionWithInsertionInDocument.Function);

      WriteEvaluatedValueToDocumentAtSpecifiedPosition(asposeDocument,
                                                       evaluatedValue,
                                                       functionWithInsertionInDocument.InsertionPosition);

      // Removal comes after writing, because the builder needs the marker run in the tree to
      // position itself.
      RemovePositionIndicatorRun(functionWithInsertionInDocument.InsertionPosition);
    }

    private static void RemovePositionIndicatorRun(Run positionToWrite)
    {
      positionToWrite.Remove();
    }

    private static void WriteEvaluatedValueToDocumentAtSpecifiedPosition(Document asposeDocument, string evaluatedValue, Run positionToWrite)
    {
      var builder = new DocumentBuilder(asposeDocument);
      builder.MoveTo(positionToWrite);
      builder.Write(evaluatedValue);
    }
  }
}
