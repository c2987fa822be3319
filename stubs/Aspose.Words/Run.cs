// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>A piece of text with one formatting. Tabs, line, page and column breaks are characters of the text.</summary>
    public class Run : Inline
    {
        private string text = string.Empty;

        public Run(DocumentBase doc)
            : base(doc)
        {
        }

        internal Run(DocumentBase doc, string text)
            : base(doc)
        {
            Text = text;
        }

        public override NodeType NodeType => NodeType.Run;

        public string Text
        {
            get => text;
            set => text = value ?? string.Empty;
        }

        internal override Node CloneTo(DocumentBase target, bool deep) => CopyFormattingTo(new Run(target, text));

        internal override void AppendText(StringBuilder builder, Action<Node, int> visit)
        {
            visit?.Invoke(this, builder.Length);
            builder.Append(text);
        }
    }

    public class RunCollection : NodeCollection
    {
        internal RunCollection(Paragraph paragraph)
            : base(paragraph, () => paragraph.Children().Where(n => n is Run))
        {
        }
    }
}
