// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Fields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>A field character (w:fldChar): begin, separate or end.</summary>
    public abstract class FieldChar : Inline
    {
        internal W.FieldChar fldChar;

        internal FieldChar(DocumentBase doc, W.FieldChar fldChar)
            : base(doc)
        {
            this.fldChar = fldChar;
        }

        internal abstract char Character { get; }

        internal override IEnumerable<OpenXmlElement> Payload => base.Payload.Concat(new OpenXmlElement[] { fldChar });

        internal override void AppendText(StringBuilder text, Action<Node, int> visit)
        {
            visit?.Invoke(this, text.Length);
            text.Append(Character);
        }
    }

    public class FieldStart : FieldChar
    {
        internal FieldStart(DocumentBase doc, W.FieldChar fldChar = null)
            : base(doc, fldChar ?? new W.FieldChar { FieldCharType = W.FieldCharValues.Begin })
        {
        }

        public override NodeType NodeType => NodeType.FieldStart;

        internal override char Character => '\u0013';

        internal override Node CloneTo(DocumentBase target, bool deep) => CopyFormattingTo(new FieldStart(target, (W.FieldChar)fldChar.CloneNode(true)));
    }

    public class FieldSeparator : FieldChar
    {
        internal FieldSeparator(DocumentBase doc, W.FieldChar fldChar = null)
            : base(doc, fldChar ?? new W.FieldChar { FieldCharType = W.FieldCharValues.Separate })
        {
        }

        public override NodeType NodeType => NodeType.FieldSeparator;

        internal override char Character => '\u0014';

        internal override Node CloneTo(DocumentBase target, bool deep) => CopyFormattingTo(new FieldSeparator(target, (W.FieldChar)fldChar.CloneNode(true)));
    }

    public class FieldEnd : FieldChar
    {
        internal FieldEnd(DocumentBase doc, W.FieldChar fldChar = null)
            : base(doc, fldChar ?? new W.FieldChar { FieldCharType = W.FieldCharValues.End })
        {
        }

        public override NodeType NodeType => NodeType.FieldEnd;

        internal override char Character => '\u0015';

        internal override Node CloneTo(DocumentBase target, bool deep) => CopyFormattingTo(new FieldEnd(target, (W.FieldChar)fldChar.CloneNode(true)));
    }
}
