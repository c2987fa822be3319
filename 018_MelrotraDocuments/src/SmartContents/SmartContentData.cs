/*
 * Carries one loaded smart content: its Aspose.Words document, the bookmark, insertion method and
 * formatting that say where and how it goes in, the named values it brings, and an optional font.
 */
using System.Collections.Generic;
using Aspose.Words;
using Font = Aspose.Words.Font;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentData
    {
        public SmartContentData(Document document, string bookmark, InsertionMethod insertionMethod, InsertionFormatting insertionFormatting, IEnumerable<NamedValue> values, Font font = null)
        {
            this.AsposeDocument = document;
            this.Bookmark = bookmark;
            this.InsertionMethod = insertionMethod;
            this.InsertionFormatting = insertionFormatting;
            this.Values = values;
            // Font stays null unless the caller passes one.
            this.Font = font;
        }

        public Document AsposeDocument { get; private set; }

        public string Bookmark { get; private set; }

        public InsertionMethod InsertionMethod { get; private set; }

        public InsertionFormatting InsertionFormatting { get; private set; }

        public IEnumerable<NamedValue> Values { get; private set; }

        public Font Font { get; private set; }
    }
}
