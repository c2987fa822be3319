// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Tables
{
    using System.Collections.Generic;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public class Table : CompositeNode
    {
        internal W.TableProperties tblPr;
        internal W.TableGrid tblGrid;

        /// <summary>
        /// Internal in this stub, so only code inside this assembly can create a Table, unlike
        /// Aspose.Words, whose Table(DocumentBase) constructor is public.
        /// </summary>
        internal Table(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Table;

        public Row FirstRow => Children().OfType<Row>().FirstOrDefault();

        internal override NodeLevel Placement => NodeLevel.Block;

        internal override IEnumerable<OpenXmlElement> Payload => new OpenXmlElement[] { tblPr, tblGrid }.Where(e => e != null);

        internal override bool CanHold(Node child) => child.Placement == NodeLevel.Row || IsBookmarkMarker(child);

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Table(target)
            {
                tblPr = (W.TableProperties)tblPr?.CloneNode(true),
                tblGrid = (W.TableGrid)tblGrid?.CloneNode(true),
            };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }
    }
}
