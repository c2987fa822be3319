// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words
{
    using System.Text;
    using Aspose.Words.Fields;

    /// <summary>The part of the document a node covers.</summary>
    public class Range
    {
        private readonly Node node;

        internal Range(Node node)
        {
            this.node = node;
        }

        /// <summary>
        /// The text: runs as they are, "\r" after each paragraph ("\a" after the last one of a cell
        /// and after each row), field characters \u0013 \u0014 \u0015 and \u0001 for a shape.
        /// </summary>
        public string Text
        {
            get
            {
                if (node is Run run)
                {
                    return run.Text;
                }

                var text = new StringBuilder();
                node.AppendText(text, null);
                return text.ToString();
            }
        }

        public BookmarkCollection Bookmarks => new BookmarkCollection(node);

        public FieldCollection Fields => new FieldCollection(node);

        public FormFieldCollection FormFields => new FormFieldCollection(node);
    }
}
