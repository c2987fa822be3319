/*
 * Helpers that find the XML elements of a statement's bookmark list: the Bookmarks child, its
 * Bookmark children, and each bookmark's Name and Text children. Every lookup uses a plain string,
 * which becomes a name in no XML namespace, so elements under a default namespace do not match.
 * The single-element lookups return null when nothing matches.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.DataEndpoints.Bookmarks
{
    public static class BookmarkXmlExtensionMethods
    {
        public const string BookmarksTag = "Bookmarks";
        public const string BookmarkTag = "Bookmark";
        public const string BookmarkNameAttributeName = "Name";

        public const string NameTag = "Name";
        public const string TextTag = "Text";

        public static XElement BookmarksElement(this XElement element)
        {
            return element.Element(BookmarksTag);
        }

        public static IEnumerable<XElement> BookmarkElements(this XElement element)
        {
            // Yields only direct children, lazily and in document order, and yields nothing when
            // there are none.
            return element.Elements(BookmarkTag);
        }

        public static XElement TextElement(this XElement elements)
        {
            return elements.Element(TextTag);
        }

        public static XElement NameElement(this XElement elements)
        {
            return elements.Element(NameTag);
        }
    }
}
