/*
 * Maps the picture configuration XML to named lookups, so callers can walk the Pictures, Picture,
 * PageSetupSpecifics, Source and position elements without repeating tag strings. Single-element
 * lookups return null when the child is absent, and list lookups return an empty sequence. Every
 * attribute lookup goes through GetAttributeWithName, which turns a missing attribute into an
 * empty string. Names are built without a namespace, so they match only elements and attributes
 * that have no XML namespace.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.Pictures
{
    public static class PictureConfigurationXmlExtensionMethods
    {
        public const string PicturesTag = "Pictures";
        public const string PictureTag = "Picture";
        public const string PageSetupSpecificsTag = "PageSetupSpecifics";
        public const string PageSetupSpecificTag = "PageSetupSpecific";
        public const string PictureIdAttributeName = "Id";
        public const string PictureSourceTag = "Source";
        public const string SourceValueAttributeName = "Value";
        public const string HorizontalPositionTag = "HorizontalPosition";
        public const string VerticalPositionTag = "VerticalPosition";
        /// <summary>
        /// The horizontal and vertical constants share the same attribute names. They differ only
        /// in which position element the lookup is called on.
        /// </summary>
        public const string HorizontalAlignmentAttributeName = "Alignment";
        public const string VerticalAlignmentAttributeName = "Alignment";
        public const string VerticalRelativeAttributeName = "Relative";
        public const string HorizontalRelativeAttributeName = "Relative";
        public const string HorizontalUnitAttributeName = "Unit";
        public const string VerticalUnitAttributeName = "Unit";

        public static XElement PicturesElement(this XElement element)
        {
            // Only the first matching child is returned; any further Pictures elements are
            // ignored.
            return element.Element(XName.Get(PicturesTag));
        }

        public static IEnumerable<XElement> PictureElements(this XElement element)
        {
            // Only direct children are returned, not deeper descendants.
            return element.Elements(XName.Get(PictureTag));
        }

        public static XElement PageSetupSpecificsElement(this XElement element)
        {
            return element.Element(XName.Get(PageSetupSpecificsTag));
        }

        public static IEnumerable<XElement> PageSetupSpecificElements(this XElement element)
        {
            return element.Elements(XName.Get(PageSetupSpecificTag));
        }

        public static string PictureIdAttribute(this XElement element)
        {
            return element.GetAttributeWithName(PictureIdAttributeName);
        }

        public static XElement SourceElement(this XElement element)
        {
            return element.Element(XName.Get(PictureSourceTag));
        }

        public static string SourceValueAttribute(this XElement element)
        {
            return element.GetAttributeWithName(SourceValueAttributeName);
        }

        public static XElement HorizontalPositionElement(this XElement element)
        {
            return element.Element(XName.Get(HorizontalPositionTag));
        }

        public static XElement VerticalPositionElement(this XElement element)
        {
            return element.Element(XName.Get(VerticalPositionTag));
        }

        public static string HorizontalAlignmentAttribute(this XElement element)
        {
            return element.GetAttributeWithName(HorizontalAlignmentAttributeName);
        }

        public static string VerticalAlignmentAttribute(this XElement element)
        {
            return element.GetAttributeWithName(VerticalAlignmentAttributeName);
        }

        public static string HorizontalRelativeAttribute(this XElement element)
        {
            return element.GetAttributeWithName(HorizontalRelativeAttributeName);
        }

        public static string VerticalRelativeAttribute(this XElement element)
        {
            return element.GetAttributeWithName(VerticalRelativeAttributeName);
        }

        public static string UnitOfHorizontalOffsetAttribute(this XElement element)
        {
            // The unit comes back as raw text, and no unit names are checked here.
            return element.GetAttributeWithName(HorizontalUnitAttributeName);
        }

        public static string UnitOfVerticalOffsetAttribute(this XElement element)
        {
            return element.GetAttributeWithName(VerticalUnitAttributeName);
        }

        private static string GetAttributeWithName(this XElement element, string name)
        {
            // Example: Value="x" yields "x", and no Value attribute yields an empty string. An
            // attribute present with an empty value also yields an empty string, so callers cannot
            // tell the two cases apart.
            var result = element.Attribute(XName.Get(name));
            return result == null ? string.Empty : result.Value;
        }
    }
}
