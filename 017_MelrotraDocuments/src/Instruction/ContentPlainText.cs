/*
 * Pairs a content control tag with the plain text meant for it; both values are fixed at
 * construction.
 */
namespace Melrotra.Documents.Instruction
{
    public class ContentPlainText
    {
        public ContentPlainText(string contentControlTag, string text)
        {
            ContentControlTag = contentControlTag;
            Text = text;
        }

        public string ContentControlTag { get; private set; }

        public string Text { get; private set; }
    }
}
