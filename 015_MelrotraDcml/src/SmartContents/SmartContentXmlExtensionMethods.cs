/*
 * Names the XML elements of the SmartContents format and provides extension methods that look them
 * up on an XElement. Single-element lookups return the first matching direct child, or null when
 * it is absent. The plural lookups return every matching direct child, which is an empty sequence
 * when there are none. Bookmark and language are returned as Optional values that are not set when
 * their element is missing.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Languages;

namespace Melrotra.Dcml.SmartContents
{
    public static class SmartContentXmlExtensionMethods
    {
        /// <summary>
        /// Strings convert to XName with no namespace, so these names match only elements that have
        /// no namespace.
        /// </summary>
        public const string ContentsTag = "Contents";
        public const string ContentTag = "Content";
        public const string IdTag = "Id";
        public const string BookmarkTag = "Bookmark";
        public const string ContentValueTag = "Value";
        public const string IdOfContentAttributeName = "ID";
        public const string ContentValueNameAttributeName = "Name";
        public const string InsertionBookmarkAttributeName = "Bookmark";
        public const string LanguageAttributeName = "Language";
        /// <summary>
        /// Language serves both as an element name and as an attribute name; LanguageValue reads
        /// the element.
        /// </summary>
        public const string LanguageTag = "Language";
        public const string LcidAttributeName = "LCID";

        public const string ContentControlsTag = "ContentControls";

        public const string ContentPictureTag = "Picture";
        public const string ContentControlTagTag = "Tag";
        public const string ContentPictureSourceTag = "Source";
        public const string ContentPictureBinaryDataTag = "BinaryData";
        public const string ContentPictureSizeTag = "Size";
        public const string ContentPictureScaleTag = "Scale";
        public const string ContentPictureWidthTag = "Width";
        public const string ContentPictureHeightTag = "Height";

        public const string ContentPlainTextTag = "PlainText";
        public const string ContentControlTextTag = "Text";

        public static XElement IdElement(this XElement contentElement)
        {
            return contentElement.Element(IdTag);
        }

        /// <summary>
        /// A missing Language element gives a not-set Optional instead of null.
        /// </summary>
        public static Optional<Language> LanguageValue(this XElement element)
        {
            return element.GetLanguageElementValueOrOptionalValueNotSet();
        }

        public static Optional<string> BookmarkValue(this XElement contentElement)
        {
            return contentElement.GetBookmarkElementValueOrOptionalValueNotSet();
        }

        /// <summary>
        /// Returns null when there is no Contents child; the parsing step checks for this before
        /// using the result.
        /// </summary>
        public static XElement ContentsElement(this XElement element)
        {
            return element.Element(ContentsTag);
        }

        /// <summary>
        /// Elements is lazy and returns direct children only, so Content elements nested deeper are
        /// not returned.
        /// </summary>
        public static IEnumerable<XElement> ContentElements(this XElement element)
        {
            return element.Elements(ContentTag);
        }

        public static IEnumerable<XElement> ContentPictureElements(this XElement element)
        {
            return element.Elements(ContentPictureTag);
        }

        public static IEnumerable<XElement> ContentPlainTextElements(this XElement element)
        {
            return element.Elements(ContentPlainTextTag);
        }

        /// <summary>
        /// The same Tag lookup serves both picture and plain-text controls.
        /// </summary>
        public static XElement ContentControlTagElement(this XElement element)
        {
            return element.Element(ContentControlTagTag);
        }

        public static XElement ContentPlainTextTextElement(this XElement element)
        {
            return element.Element(ContentControlTextTag);
        }

        public static XElement ContentPictureSourceElement(this XElement element)
        {
            return element.Element(ContentPictureSourceTag);
        }

        public static XElement ContentPictureBinaryDataElement(this XElement element)
        {
            return element.Element(ContentPictureBinaryDataTag);
        }

        public static XElement ContentPictureSizeElement(this XElement element)
        {
            return element.Element(ContentPictureSizeTag);
        }

        public static XElement ContentPictureScaleElement(this XElement element)
        {
            return element.Element(ContentPictureScaleTag);
        }

        public static XElement ContentPictureWidthElement(this XElement element)
        {
            return element.Element(ContentPictureWidthTag);
        }

        public static XElement ContentPictureHeightElement(this XElement element)
        {
            return element.Element(ContentPictureHeightTag);
        }

        public static XElement ContentControlsElement(this XElement element)
        {
            return element.Element(ContentControlsTag);
        }

        /// <summary>
        /// Only a missing element leads to the not-set case, so a Bookmark element that is present
        /// but empty counts as set.
        /// </summary>
        public static Optional<string> GetBookmarkElementValueOrOptionalValueNotSet(this XElement contentElement)
        {
            return contentElement.Element(BookmarkTag) == null
                ? Optional<string>.CreateNotSet()
                : Optional<string>.CreateSet(contentElement.Element(BookmarkTag).Value);
        }

        /// <summary>
        /// The element text is converted with an explicit cast to Language. Only a missing element
        /// becomes a not-set value; any text that is present goes through that conversion.
        /// </summary>
        public static Optional<Language> GetLanguageElementValueOrOptionalValueNotSet(this XElement contentElement)
        {
            return contentElement.Element(LanguageTag) == null
                ? Optional<Language>.CreateNotSet()
                : Optional<Language>.CreateSet((Language)contentElement.Element(LanguageTag).Value);
        }
    }
}
