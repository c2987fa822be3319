/*
 * Walks the whole document with an Aspose visitor and collects each [[...]] function, together
 * with the runs where its markup opens and closes. Functions wholly inside one run are recorded
 * with that run as both start and end. A function whose markup opens in one run and closes in a
 * later run is built up across visits. currentFunctionStartRun marks that state, and
 * functionBuilder holds the text gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Words;
using Melrotra.Functions;


namespace Melrotra.Documents.ContentDocumentFunctions
{
  public class FunctionFinder
  {
    public virtual IEnumerable<FunctionWithPositionInDocument> FindIn(Document document)
    {
      var functionsWithPosition = new List<FunctionWithPositionInDocument>();
      document.Accept(new DocumentFunctionVisitor(functionsWithPosition));
      return functionsWithPosition;
    }

    /// <summary>
    /// State is kept across VisitRun and VisitParagraphStart calls, so one instance serves a single
    /// traversal only.
    /// </summary>
    private class DocumentFunctionVisitor : DocumentVisitor
    {
      private const string FunctionMarkupStart = "[[";
      private const string FunctionMarkupEnd   = "]]";

      private readonly StringBuilder functionBuilder;
      private readonly IList<FunctionWithPositionInDocument> functionsWithPosition;
      /// <summary>
      /// A non-null value means an opened "[[" is still waiting for its "]]".
      /// </summary>
      private Run currentFunctionStartRun;

      public DocumentFunctionVisitor(IList<FunctionWithPositionInDocument> functionsWithPosition)
      {
        this.functionsWithPosition = functionsWithPosition;
        functionBuilder            = new StringBuilder();
      }

      private bool FunctionStartNotDetected
      {
        get { return currentFunctionStartRun == null; }
      }

      /// <summary>
      /// Example with the runs "[[Sum(", "a,", "b)]] x". The first run starts a function with the
      /// buffer "Sum(". The second run appends "a,". The third run appends "b)" and records
      /// "Sum(a,b)" with the first and third runs, then " x" is parsed for new functions.
      /// </summary>
      public override VisitorAction VisitRun(Run run)
      {
        if (FunctionStartNotDetected)
        {
          ParseFunctionIn(run);
        }
        else if (ContainsFunctionEnd(run))
        {
          ParseFunctionEndIn(run);
          // The buffer is cleared before the remaining text is parsed, so a function that opens
          // later in this run does not inherit the finished function's text.
          functionBuilder.Clear();

          ParseRemainingText(run);
        }
        else
        {
          functionBuilder.Append(run.Range.Text);
        }

        return VisitorAction.Continue;
      }

      public override VisitorAction VisitParagraphStart(Paragraph paragraph)
      {
        // When a function continues into a new paragraph, a line break is added to its text.
        if (currentFunctionStartRun != null)
        {
          functionBuilder.Append("\r\n");
        }

        return VisitorAction.Continue;
      }

      private static bool ContainsFunctionEnd(Run run)
      {
        return run.Range.Text.Contains(FunctionMarkupEnd);
      }

      private void ParseRemainingText(Run run)
      {
        var runStartPositionAfterFunctionEnd = run.Range.Text.IndexOf(FunctionMarkupEnd,
                                                                      StringComparison.OrdinalIgnoreCase) + FunctionMarkupEnd.Length;

        var textAfterFunction = run.Range.Text.Substring(runStartPositionAfterFunctionEnd);

        ParseFunctionsIn(run, textAfterFunction);
      }

      private void ParseFunctionIn(Run run)
      {
        ParseFunctionsIn(run, run.Range.Text);
      }

      /// <summary>
      /// Complete functions are recorded first and then stripped in their [[...]] form. After that,
      /// any "[[" that remains marks a function still open at the end of the run.
      /// </summary>
      private void ParseFunctionsIn(Run run, string text)
      {
        var functionStrings = ParseFunctionsContainedIn(run, text);
        var textWithoutFunctions = text;
        foreach (var functionString in functionStrings)
        {
          textWithoutFunctions = textWithoutFunctions.Replace(String.Concat(FunctionMarkupStart, functionString, FunctionMarkupEnd), string.Empty);
        }

        ParseFunctionStart(run, textWithoutFunctions);
      }

      private void ParseFunctionStart(Run run, string runText)
      {
        // Only the text after the first remaining "[[" is buffered, and this run becomes the start
        // run.
        if (runText.Contains(FunctionMarkupStart))
        {
          currentFunctionStartRun = run;
          var runStartPositionAfterFunctionStart = runText.IndexOf(FunctionMarkupStart, StringComparison.OrdinalIgnoreCase) + FunctionMarkupStart.Length;
          functionBuilder.Append(runText.Substring(runStartPositionAfterFunctionStart));
        }
      }

      private void ParseFunctionEndIn(Run run)
      {
        // Text up to the first "]]" finishes the buffered function. The bracket position spans
        // from the stored start run to this run.
        var indexOfFunctionEndInRun = run.Range.Text.IndexOf(FunctionMarkupEnd, StringComparison.OrdinalIgnoreCase);
        functionBuilder.Append(run.Range.Text.Substring(0, indexOfFunctionEndInRun));

        functionsWithPosition.Add(new FunctionWithPositionInDocument(functionBuilder.ToString(),
                                                                     new BracketPosition(currentFunctionStartRun,
                                                                                         run)));

        currentFunctionStartRun = null;
      }

      /// <summary>
      /// Each string returned by FindFunctions is recorded with this run as both its start and its
      /// end.
      /// </summary>
      private IEnumerable<string> ParseFunctionsContainedIn(Run run, string text)
      {
        var functionStrings = text.FindFunctions().ToList();
        if (functionStrings.Any())
        {
          foreach (var functionString in functionStrings)
          {
            functionsWithPosition.Add(new FunctionWithPositionInDocument(functionString,
                                                                         new BracketPosition(run,
                                                                                             run)));
          }
        }

        return functionStrings;
      }
    }
  }
}
