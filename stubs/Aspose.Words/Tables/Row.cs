// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Tables
{
    using System.Collections.Generic;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class Row : CompositeNode
    {
        internal W.TableRowProperties trPr;
        internal W.TablePropertyExceptions tblPrEx;

        /// <summary>
        /// Internal in this stub, so only code inside this assembly can create a Row, unlike
        /// Aspose.Words, whose Row(DocumentBase) constructor is public.
        /// </summary>
        internal Row(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Row;

        public Cell FirstCell => Children().OfType<Cell>().FirstOrDefault();

        internal override NodeLevel Placement => NodeLevel.Row;

        internal override IEnumerable<OpenXmlElement> Payload => new OpenXmlElement[] { tblPrEx, trPr }.Where(e => e != null);

        internal override bool CanHold(Node child) => child.Placement == NodeLevel.Cell || IsBookmarkMarker(child);

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Row(target)
            {
                trPr = (W.TableRowProperties)trPr?.CloneNode(true),
                tblPrEx = (W.TablePropertyExceptions)tblPrEx?.CloneNode(true),
            };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }

        internal override void AppendText(System.Text.StringBuilder text, System.Action<Node, int> visit)
        {
            base.AppendText(text, visit);
            text.Append('\a');
        }
    }
}
