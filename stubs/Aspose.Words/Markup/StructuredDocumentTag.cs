// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Markup
{
    using System.Collections.Generic;
    using System.Linq;
    using Aspose.Words.Internal;
    using DocumentFormat.OpenXml;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public enum SdtType
    {
        RichText,
        PlainText,
        Picture,
        ComboBox,
        DropDownList,
        Date,
        BuildingBlockGallery,
        Group,
        Citation,
        Bibliography,
        Equation,
        Checkbox,
        RepeatingSection,
        RepeatingSectionItem,
    }

    public enum MarkupLevel
    {
        Unknown,
        Inline,
        Block,
        Cell,
        Row,
    }

    /// <summary>A content control (w:sdt) at block, inline, row or cell level; its children are the sdtContent.</summary>
    public class StructuredDocumentTag : CompositeNode
    {
        private static readonly Dictionary<string, SdtType> TypesByElement = new Dictionary<string, SdtType>
        {
            { "richText", SdtType.RichText },
            { "text", SdtType.PlainText },
            { "picture", SdtType.Picture },
            { "comboBox", SdtType.ComboBox },
            { "dropDownList", SdtType.DropDownList },
            { "date", SdtType.Date },
            { "docPartObj", SdtType.BuildingBlockGallery },
            { "docPartList", SdtType.BuildingBlockGallery },
            { "group", SdtType.Group },
            { "citation", SdtType.Citation },
            { "bibliography", SdtType.Bibliography },
            { "equation", SdtType.Equation },
            { "checkbox", SdtType.Checkbox },
            { "repeatingSection", SdtType.RepeatingSection },
            { "repeatingSectionItem", SdtType.RepeatingSectionItem },
        };

        internal W.SdtProperties sdtPr;
        internal W.SdtEndCharProperties sdtEndPr;
        private readonly NodeLevel level;

        internal StructuredDocumentTag(DocumentBase doc, NodeLevel level)
            : base(doc)
        {
            this.level = level;
        }

        public override NodeType NodeType => NodeType.StructuredDocumentTag;

        public string Tag => sdtPr?.GetFirstChild<W.Tag>()?.Val?.Value ?? string.Empty;

        public string Title
        {
            get => sdtPr?.GetFirstChild<W.SdtAlias>()?.Val?.Value ?? string.Empty;
            set => XmlOrder.Set(Properties, new W.SdtAlias { Val = value ?? string.Empty }, XmlOrder.SdtProperties);
        }

        public MarkupLevel Level => level switch
        {
            NodeLevel.Inline => MarkupLevel.Inline,
            NodeLevel.Block => MarkupLevel.Block,
            NodeLevel.Cell => MarkupLevel.Cell,
            NodeLevel.Row => MarkupLevel.Row,
            _ => MarkupLevel.Unknown,
        };

        public SdtType SdtType
        {
            get
            {
                foreach (var child in sdtPr?.ChildElements ?? Enumerable.Empty<OpenXmlElement>())
                {
                    if (TypesByElement.TryGetValue(child.LocalName, out var type))
                    {
                        return type;
                    }
                }

                return SdtType.RichText;
            }
        }

        public bool IsShowingPlaceholderText
        {
            get => sdtPr?.GetFirstChild<W.ShowingPlaceholder>() != null;
            set
            {
                sdtPr?.RemoveAllChildren<W.ShowingPlaceholder>();
                if (value)
                {
                    XmlOrder.Set(Properties, new W.ShowingPlaceholder(), XmlOrder.SdtProperties);
                }
            }
        }

        /// <summary>The formatting of the content control's contents (the w:rPr of its properties).</summary>
        public Font ContentsFont => Font.ForProperties(
            (Document)Document,
            create => create ? sdtPr?.GetFirstChild<W.RunProperties>() ?? XmlOrder.Set(Properties, new W.RunProperties(), XmlOrder.SdtProperties) : sdtPr?.GetFirstChild<W.RunProperties>(),
            FindParentParagraph);

        internal override NodeLevel Placement => level;

        internal override IEnumerable<OpenXmlElement> Payload => new OpenXmlElement[] { sdtPr, sdtEndPr }.Where(e => e != null);

        private W.SdtProperties Properties => sdtPr ??= new W.SdtProperties();

        internal override bool CanHold(Node child) => child.Placement == level || IsBookmarkMarker(child);

        internal override Node CloneTo(DocumentBase target, bool deep)
        {
            var copy = new StructuredDocumentTag(target, level)
            {
                sdtPr = (W.SdtProperties)sdtPr?.CloneNode(true),
                sdtEndPr = (W.SdtEndCharProperties)sdtEndPr?.CloneNode(true),
            };
            if (deep)
            {
                CloneChildrenTo(copy, target);
            }

            return copy;
        }
    }
}
