// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    public enum VisitorAction
    {
        Continue,
    }

    /// <summary>Visits paragraphs and runs in document order (see Document.Accept).</summary>
    public abstract class DocumentVisitor
    {
        public virtual VisitorAction VisitParagraphStart(Paragraph paragraph) => VisitorAction.Continue;

        public virtual VisitorAction VisitRun(Run run) => VisitorAction.Continue;
    }
}
