// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System.Collections.Generic;
    using DocumentFormat.OpenXml;

    /// <summary>A node that stands inside a paragraph and carries run formatting.</summary>
    public abstract class Inline : Node
    {
        internal DocumentFormat.OpenXml.Wordprocessing.RunProperties rPr;

        internal Inline(DocumentBase doc)
            : base(doc)
        {
        }

        public Font Font => Font.ForRun(this);

        public Paragraph ParentParagraph => FindParentParagraph();

        internal override IEnumerable<OpenXmlElement> Payload
        {
            get
            {
                if (rPr != null)
                {
                    yield return rPr;
                }
            }
        }

        internal T CopyFormattingTo<T>(T target)
            where T : Inline
        {
            target.rPr = (DocumentFormat.OpenXml.Wordprocessing.RunProperties)rPr?.CloneNode(true);
            return target;
        }
    }

    /// <summary>An element the stand-in does not model (comments, math, tracked changes ...), kept as it is.</summary>
    internal sealed class OpaqueNode : Node
    {
        internal readonly OpenXmlElement Element;
        private readonly NodeLevel level;

        internal OpaqueNode(DocumentBase doc, OpenXmlElement element, NodeLevel level)
            : base(doc)
        {
            Element = element;
            this.level = level;
        }

        public override NodeType NodeType => NodeType.SpecialChar;

        internal override NodeLevel Placement => level;

        internal override IEnumerable<OpenXmlElement> Payload
        {
            get { yield return Element; }
        }

        internal override Node CloneTo(DocumentBase target, bool deep) => new OpaqueNode(target, Element.CloneNode(true), level);
    }
}
