/*
 * Turns a smart content's properties XML into SmartContentMetadata. Load gets the XDocument from
 * SmartContentMetadataFileLoader. Four parsers then each look up the Insertion element under the
 * ContentProps root and read one attribute from it: Bookmark as text, and Position, Formatting and
 * Method as integers. The integers are cast straight to the InsertionMethod and
 * InsertionFormatting enums, and an empty bookmark is replaced by the default.
 */
using Appccelerate.IO;
using System.Xml.Linq;

namespace Melrotra.Documents.SmartContents.Metadata
{
    public class SmartContentMetadataLoader
    {
        /// <summary>
        /// Bookmark used when the Insertion element's Bookmark attribute yields an empty string.
        /// </summary>
        public const string DefaultInsertionBookmark = "Text";
        private const string InsertionElementTag = "Insertion";
        private const string ContentPropsElementTag = "ContentProps";
        private const string BookmarkAttribute = "Bookmark";
        private const string PositionAttribute = "Position";
        private const string FormattingAttribute = "Formatting";
        private const string MethodAttribute = "Method";
        private readonly SmartContentMetadataFileLoader smartContentMetadataFileLoader;

        public SmartContentMetadataLoader(SmartContentMetadataFileLoader smartContentMetadataFileLoader)
        {
            this.smartContentMetadataFileLoader = smartContentMetadataFileLoader;
        }

        public virtual SmartContentMetadata Load(AbsoluteFilePath absoluteSmartContentPath)
        {
            var smartContentProperties = this.smartContentMetadataFileLoader.Load(absoluteSmartContentPath);

            var insertionBookmark = ParseInsertionBookmark(smartContentProperties);
            var insertionPosition = ParseInsertionPosition(smartContentProperties);
            var insertionFormatting = ParseInsertionFormatting(smartContentProperties);
            var insertionMethod = ParseInsertionMethod(smartContentProperties);

            // Only string.Empty triggers the default, so Bookmark="" gives Text while
            // Bookmark="Body" is kept. Casting an int to an enum in C# accepts any value, so
            // Method="7" yields (InsertionMethod)7 whether or not a member has that value.
            return new SmartContentMetadata(string.Empty == insertionBookmark ? DefaultInsertionBookmark : insertionBookmark, insertionPosition, (InsertionMethod)insertionMethod, (InsertionFormatting)insertionFormatting);
        }

        private static string ParseInsertionBookmark(XDocument smartContentProperties)
        {
            return GetInsertionElement(smartContentProperties).GetAttributeValueAsString(BookmarkAttribute);
        }

        private static int ParseInsertionPosition(XDocument smartContentProperties)
        {
            return GetInsertionElement(smartContentProperties).GetAttributeValueAsInt(PositionAttribute);
        }

        private static int ParseInsertionFormatting(XDocument smartContentProperties)
        {
            return GetInsertionElement(smartContentProperties).GetAttributeValueAsInt(FormattingAttribute);
        }

        private static int ParseInsertionMethod(XDocument smartContentProperties)
        {
            return GetInsertionElement(smartContentProperties).GetAttributeValueAsInt(MethodAttribute);
        }

        /// <summary>
        /// Each parser calls this again, so the element is looked up once per attribute; the path
        /// is ContentProps directly under the document, then Insertion.
        /// </summary>
        private static XElement GetInsertionElement(XDocument smartContentProperties)
        {
            return smartContentProperties.Element(ContentPropsElementTag).OptimisticDereference(e => e.Element(InsertionElementTag));
        }
    }
}
