// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using Aspose.Words.Internal;

    public abstract class DocumentBase : CompositeNode
    {
        private StyleCollection styles;

        internal DocumentBase()
            : base(null)
        {
            doc = this;
        }

        public StyleCollection Styles => styles ??= new StyleCollection((Document)this);

        /// <summary>Copies a node of another document (or of this one) into this document, carrying styles, lists and parts.</summary>
        public Node ImportNode(Node srcNode, bool isImportChildren) => Importer.Import((Document)this, srcNode, isImportChildren);
    }
}
