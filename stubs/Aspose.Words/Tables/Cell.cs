// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Tables
{
    using System.Collections.Generic;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class Cell : CompositeNode
    {
        internal W.TableCellProperties tcPr;

        /// <summary>
        /// Internal in this stub, so only code inside this assembly can create a Cell, unlike
        /// Aspose.Words, whose Cell(DocumentBase) constructor is public.
        /// </summary>
        internal Cell(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Cell;

        public Paragraph FirstParagraph => Children().OfType<Paragraph>().FirstOrDefault();

        internal override NodeLevel Placement => NodeLevel.Cell;

        internal override IEnumerable<OpenXmlElement> Payload => new OpenXmlElement[] { tcPr }.Where(e => e != null);

        internal override bool CanHold(Node child) => child.Placement == NodeLevel.Block || IsBookmarkMarker(child);

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Cell(target) { tcPr = (W.TableCellProperties)tcPr?.CloneNode(true) };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }
    }
}
