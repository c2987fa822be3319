// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Aspose.Words.Lists;
    using Aspose.Words.Tables;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class Paragraph : CompositeNode
    {
        internal W.ParagraphProperties pPr;

        public Paragraph(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Paragraph;

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);

        public ListFormat ListFormat => new ListFormat(this);

        public bool IsListItem => ListFormat.EffectiveNumberingId() != 0;

        public RunCollection Runs => new RunCollection(this);

        internal override NodeLevel Placement => NodeLevel.Block;

        internal override IEnumerable<OpenXmlElement> Payload
        {
            get
            {
                if (pPr != null)
                {
                    yield return pPr;
                }
            }
        }

        internal W.ParagraphProperties EnsureProperties() => pPr ??= new W.ParagraphProperties();

        internal string StyleId => pPr?.ParagraphStyleId?.Val?.Value;

        internal override bool CanHold(Node child) => child.Placement == NodeLevel.Inline;

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Paragraph(target) { pPr = (W.ParagraphProperties)pPr?.CloneNode(true) };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }

        internal override void AppendText(StringBuilder text, Action<Node, int> visit)
        {
            base.AppendText(text, visit);
            text.Append(parent is Cell && next == null ? '\a' : '\r');
        }
    }
}
