/*
 * Holds one piece of content for a generated document: an id, an optional insertion bookmark and
 * language, the pictures and plain texts that go to content controls, and an optional Aspose.Words
 * font. All values are set once in the constructor, and font stays null when omitted.
 */
using System.Collections.Generic;
using Aspose.Words;
using Melrotra.Languages;

namespace Melrotra.Documents.Instruction
{
    public class Content
    {
        public Content(string id, Optional<string> insertionBookmark, Optional<Language> language, IEnumerable<ContentPicture> pictures, IEnumerable<ContentPlainText> plainTexts, Font font = null)
        {
            Id = id;
            Bookmark = insertionBookmark;
            Language = language;
            Pictures = pictures;
            PlainTexts = plainTexts;
            Font = font;
        }

        public string Id { get; private set; }

        public Optional<string> Bookmark { get; private set; }

        public Optional<Language> Language { get; private set; }

        public IEnumerable<ContentPicture> Pictures { get; private set; }

        public IEnumerable<ContentPlainText> PlainTexts { get; private set; }

        public Font Font { get; private set; }
    }
}
