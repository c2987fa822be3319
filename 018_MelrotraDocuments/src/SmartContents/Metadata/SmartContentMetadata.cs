/*
 * Immutable record of where and how a smart content is inserted: bookmark, position, method and
 * formatting, all fixed by the constructor.
 */
namespace Melrotra.Documents.SmartContents.Metadata
{
    public class SmartContentMetadata
    {
        /// <summary>
        /// Formatting is optional and falls back to InsertionFormatting.WordDefault when the caller
        /// omits it.
        /// </summary>
        public SmartContentMetadata(string insertionBookmark, int insertionPosition, InsertionMethod insertionMethod, InsertionFormatting insertionFormatting = InsertionFormatting.WordDefault)
        {
            this.InsertionBookmark = insertionBookmark;
            this.InsertionPosition = insertionPosition;
            this.InsertionFormatting = insertionFormatting;
            this.InsertionMethod = insertionMethod;
        }

        public string InsertionBookmark { get; private set; }

        public int InsertionPosition { get; private set; }

        public InsertionFormatting InsertionFormatting { get; private set; }

        public InsertionMethod InsertionMethod { get; private set; }
    }
}
