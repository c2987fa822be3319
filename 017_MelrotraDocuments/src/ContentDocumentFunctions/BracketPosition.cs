/*
 * Holds the two runs of a document function: the run with its opening markup and the run with its
 * closing markup.
 */
using Aspose.Words;


namespace Melrotra.Documents.ContentDocumentFunctions
{
  public class BracketPosition
  {
    public BracketPosition(Run start, Run end)
    {
      Start = start;
      End = end;
    }

    public Run Start { get; private set; }
    public Run End { get; private set; }
  }
}
