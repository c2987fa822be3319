// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System.Collections.Generic;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    /// <summary>A section: its properties (w:sectPr) and its body.</summary>
    public class Section : CompositeNode
    {
        internal W.SectionProperties sectPr;

        /// <summary>
        /// This constructor is internal here but public in Aspose.Words, so project code cannot
        /// create a Section directly.
        /// </summary>
        internal Section(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Section;

        public Body Body => Children().OfType<Body>().FirstOrDefault();

        public PageSetup PageSetup => new PageSetup(this);

        internal override NodeLevel Placement => NodeLevel.Other;

        internal override IEnumerable<OpenXmlElement> Payload
        {
            get
            {
                if (sectPr != null)
                {
                    yield return sectPr;
                }
            }
        }

        internal override bool CanHold(Node child) => child is Body;

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Section(target) { sectPr = (W.SectionProperties)sectPr?.CloneNode(true) };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }
    }

    /// <summary>The main story of a section; holds paragraphs, tables and block content controls.</summary>
    public class Body : CompositeNode
    {
        /// <summary>
        /// This constructor is internal here but public in Aspose.Words, so project code cannot
        /// create a Body directly.
        /// </summary>
        internal Body(DocumentBase doc)
            : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Body;

        internal override NodeLevel Placement => NodeLevel.Other;

        internal override bool CanHold(Node child) => child.Placement == NodeLevel.Block || IsBookmarkMarker(child);

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new Body(target);
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }
    }

    public class SectionCollection : NodeCollection
    {
        internal SectionCollection(Document document)
            : base(document, () => document.Children().OfType<Section>())
        {
        }

        public new Section this[int index] => (Section)base[index];
    }
}
