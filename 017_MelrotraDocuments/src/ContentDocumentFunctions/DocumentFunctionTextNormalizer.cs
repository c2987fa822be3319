/*
 * Rewrites the document so that each found [[...]] function sits alone in a new run that holds
 * only the bare function text, ready to be replaced by its value. For each function, text before
 * the opening markup and after the closing markup is split off into sibling runs cloned from the
 * original, so their formatting is kept. A clone of the start run then receives the function text
 * and is inserted before it. For a function spread over several runs or paragraphs, everything
 * between its start and end is dropped. The original start and end runs are removed only after all
 * functions have been handled, because functions in the same run share those runs.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Melrotra.Functions;


namespace Melrotra.Documents.ContentDocumentFunctions
{
  public class DocumentFunctionTextNormalizer
  {
    /// <summary>
    /// These delimiters are the same as the ones FunctionFinder searches for, so both classes split
    /// text at the same places.
    /// </summary>
    private const string FunctionMarkupStart = "[[";
    private const string FunctionMarkupEnd   = "]]";

    /// <summary>
    /// Returns one insertion run per input function, in input order. Several functions from a
    /// single run share one Start/End Run object, so removal waits until the loop ends and Distinct
    /// stops the same run from being removed twice.
    /// </summary>
    public virtual IEnumerable<FunctionWithInsertionPosition> Normalize(IEnumerable<FunctionWithPositionInDocument> functionWithPositions)
    {
      var runsToRemove = new List<Run>();
      var functionsWithInsertionPosition = new List<FunctionWithInsertionPosition>();
      foreach (var functionWithPosition in functionWithPositions)
      {
        var functionWithInsertionPosition = MoveFunctionToOwnRunAndNormalizeDocument(functionWithPosition.Function, functionWithPosition.BracketPosition);

        runsToRemove.Add(functionWithPosition.BracketPosition.Start);
        runsToRemove.Add(functionWithPosition.BracketPosition.End);

        functionsWithInsertionPosition.Add(functionWithInsertionPosition);
      }

      foreach (var run in runsToRemove.Distinct())
      {
        run.Remove();
      }

      return functionsWithInsertionPosition;
    }

    /// <summary>
    /// The order of steps matters. The start run is trimmed first so that it begins at "[[".
    /// MoveFunctionToRun then strips the full markup from position 0, and the multi-run merge runs
    /// last so the new function run, already inserted before the start run, is kept.
    /// </summary>
    private static FunctionWithInsertionPosition MoveFunctionToOwnRunAndNormalizeDocument(string function, BracketPosition bracketPosition)
    {
      var startRun = bracketPosition.Start;
      MoveTextBeforeFirstFunctionStartMarkupToRun(startRun);
      MoveTextAfterLastFunctionEndMarkupToRunIfTextContainsNoNewFunctionStartMarkup(bracketPosition.End);

      var functionRun = MoveFunctionToRun(function, startRun);
      RemoveDocumentFunctionSpanningSeveralTextElements(bracketPosition);

      return new FunctionWithInsertionPosition(function, functionRun);
    }

    /// <summary>
    /// The clone keeps the start run's formatting for the value written later. Example: the run
    /// "[[A()]] and [[B()]]" for function "A()" gives a new run "A()". The old run becomes " and
    /// [[B()]]", and the re-split then moves " and " into its own run and leaves "[[B()]]" for the
    /// next function.
    /// </summary>
    private static Run MoveFunctionToRun(string function, Run runOfFunctionStart)
    {
      var functionRun = (Run) runOfFunctionStart.Clone(true);
      functionRun.Text = function;

      runOfFunctionStart.ParentParagraph.InsertBefore(functionRun, runOfFunctionStart);
      // The check only matches when the whole function lies in this run. For a function that spans
      // runs, the markup is cut later by RemoveFunctionStartPart.
      if (runOfFunctionStart.Text.Contains(function.EncapsulateWithFunctionMarkup()))
      {
        runOfFunctionStart.Text = runOfFunctionStart.Text.Remove(0, function.EncapsulateWithFunctionMarkup().Length);
      }

      MoveTextBeforeFirstFunctionStartMarkupToRun(runOfFunctionStart);

      return functionRun;
    }

    private static bool ContainsFunctionStart(string textInRun) => textInRun.Contains(FunctionMarkupStart);

    private static bool ContainsFunctionEnd(string textInRun) => textInRun.Contains(FunctionMarkupEnd);

    /// <summary>
    /// Example: "Total: [[Sum(a)]]" gives a new run "Total: " before it, and the run becomes
    /// "[[Sum(a)]]". A run with no "[[" or with "[[" at index 0 is left unchanged.
    /// </summary>
    private static void MoveTextBeforeFirstFunctionStartMarkupToRun(Run run)
    {
      if (ContainsFunctionStart(run.Text))
      {
        var indexOfFunctionStart = run.Text.IndexOf(FunctionMarkupStart,
                                                    System.StringComparison.OrdinalIgnoreCase);

        var textBeforeFunction = run.Text.Substring(0, indexOfFunctionStart);
        if (!string.IsNullOrEmpty(textBeforeFunction))
        {
          var runTextBeforeFunction = (Run) run.Clone(true);
          runTextBeforeFunction.Text = textBeforeFunction;
          run.ParentNode.InsertBefore(runTextBeforeFunction, run);

          run.Text = run.Text.Remove(0, indexOfFunctionStart);
        }
      }
    }

    /// <summary>
    /// Example: "[[F()]] end" becomes "[[F()]]" followed by a new run " end". Trailing text that
    /// opens another function stays in place, so that function's start run still holds its markup.
    /// </summary>
    private static void MoveTextAfterLastFunctionEndMarkupToRunIfTextContainsNoNewFunctionStartMarkup(Run run)
    {
      if (ContainsFunctionEnd(run.Text))
      {
        var indexOfFunctionEnd = run.Text.LastIndexOf(FunctionMarkupEnd,
                                                      System.StringComparison.OrdinalIgnoreCase);

        var textAfterFunction = run.Text.Substring(indexOfFunctionEnd + FunctionMarkupEnd.Length);
        if (!string.IsNullOrEmpty(textAfterFunction) && !ContainsFunctionStart(textAfterFunction))
        {
          var runTextAfterFunction = (Run) run.Clone(true);
          runTextAfterFunction.Text = textAfterFunction;
          run.ParentNode.InsertAfter(runTextAfterFunction, run);

          run.Text = run.Text.Remove(indexOfFunctionEnd + FunctionMarkupEnd.Length);
        }
      }
    }

    /// <summary>
    /// When start and end are the same run, the function was handled completely by
    /// MoveFunctionToRun.
    /// </summary>
    private static void RemoveDocumentFunctionSpanningSeveralTextElements(BracketPosition bracketPosition)
    {
      var bracketPositionIndicatesSeveralTextElements = bracketPosition.Start != bracketPosition.End;
      if (bracketPositionIndicatesSeveralTextElements)
      {
        MergeStartIntoEnd(bracketPosition);
      }
    }

    private static void MergeStartIntoEnd(BracketPosition bracketPosition)
    {
      // Two cases: both runs in the same paragraph, or the function crosses paragraphs and the
      // start paragraph's remaining children are moved into the end paragraph.
      if (bracketPosition.Start.ParentNode == bracketPosition.End.ParentNode)
      {
        bracketPosition.Start.RemoveSiblingsBefore(bracketPosition.End);
      }
      else
      {
        RemoveElementsBetweenStartAndEnd(bracketPosition);
        bracketPosition.End.ParentNode.PrependChildrenOfSourceAndRemoveSource(bracketPosition.Start.ParentNode);
      }

      // These trims run after the structural merge. They cut what is left of the markup from the
      // two boundary runs.
      RemoveFunctionStartPart(bracketPosition.Start);
      RemoveFunctionEndPart(bracketPosition.End);
    }

    /// <summary>
    /// Cuts from the last "[[" to the end of the run. Example: "[[Sum(" becomes "".
    /// </summary>
    private static void RemoveFunctionStartPart(Run startRun)
    {
      var indexOfFunctionStart = startRun.Text.LastIndexOf(FunctionMarkupStart,
                                                           System.StringComparison.OrdinalIgnoreCase);

      startRun.Text = startRun.Text.Remove(indexOfFunctionStart);
    }

    /// <summary>
    /// Cuts everything up to and including the first "]]". Example: "b)]] rest" becomes " rest".
    /// </summary>
    private static void RemoveFunctionEndPart(Run endRun)
    {
      var indexOfFunctionEnd = endRun.Text.IndexOf(FunctionMarkupEnd,
                                                   System.StringComparison.OrdinalIgnoreCase);

      endRun.Text = endRun.Text.Remove(0, indexOfFunctionEnd + FunctionMarkupEnd.Length);
    }

    /// <summary>
    /// Clears the tail of the start paragraph after the start run, any nodes between the two
    /// paragraphs, and the head of the end paragraph before the end run.
    /// </summary>
    private static void RemoveElementsBetweenStartAndEnd(BracketPosition bracketPosition)
    {
      bracketPosition.Start.ParentNode.RemoveElementsAfter(bracketPosition.Start);
      bracketPosition.Start.ParentNode.RemoveSiblingsBefore(bracketPosition.End.ParentNode);
      bracketPosition.End.ParentNode.RemoveElementsBefore(bracketPosition.End);
    }
  }
}
