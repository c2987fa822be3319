/*
 * Names the XML elements and attributes of the output section and offers extension methods that
 * look up those elements as children of a given element. Single-element lookups return the first
 * matching child or null. Plural lookups return a lazy, possibly empty sequence, so callers such
 * as OutputParsingStep check for null before descending.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.Outputs
{
    public static class OutputXmlExtensionMethods
    {
        /// <summary>
        /// Names are matched case-sensitively and with no XML namespace, because each string
        /// converts to an XName in the empty namespace. Elements in a default namespace would not
        /// be found.
        /// </summary>
        public const string OutputTag = "Output";
        public const string OutputsTag = "Outputs";
        public const string SaveTag = "Save";
        public const string DownloadTag = "Download";
        public const string OpenTag = "Open";
        public const string TargetTag = "Target";
        public const string TargetsTag = "Targets";
        public const string DeliveryTag = "Delivery";
        public const string FileNameTag = "FileName";
        public const string FileFormatOptionsTag = "FileFormatOptions";
        public const string FileFormatTag = "FileFormat";
        public const string PathTag = "Path";
        public const string ViewTag = "View";
        public const string SaveAsLocationTag = "SaveAsLocation";
        /// <summary>
        /// The attribute names differ from the element tags in casing, for example Filename versus
        /// FileName, and the lookups below use only the element tags.
        /// </summary>
        public const string FilePathAttribute = "Path";
        public const string FileNameAttribute = "Filename";
        public const string FileFormatAttribute = "Fileformat";
        public const string FileFormatOptionsAttribute = "FileformatOptions";
        public const string DeliveryMethodAttribute = "DeliveryMethod";

        /// <summary>
        /// Only direct children are searched, so an Outputs element deeper in the tree is not
        /// found.
        /// </summary>
        public static XElement OutputsElement(this XElement element)
        {
            return element.Element(OutputsTag);
        }

        public static XElement OutputElement(this XElement element)
        {
            return element.Element(OutputTag);
        }

        public static IEnumerable<XElement> OutputElements(this XElement element)
        {
            return element.Elements(OutputTag);
        }

        public static XElement OpenElement(this XElement element)
        {
            return element.Element(OpenTag);
        }

        public static IEnumerable<XElement> SaveElements(this XElement element)
        {
            return element.Elements(SaveTag);
        }
        
        public static IEnumerable<XElement> DownloadElements(this XElement element)
        {
            return element.Elements(DownloadTag);
        }

        public static XElement TargetsElement(this XElement element)
        {
            return element.Element(TargetsTag);
        }

        public static IEnumerable<XElement> TargetElements(this XElement element)
        {
            return element.Elements(TargetTag);
        }

        public static XElement DeliveryElement(this XElement element)
        {
            return element.Element(DeliveryTag);
        }

        public static XElement FileFormatElement(this XElement element)
        {
            return element.Element(FileFormatTag);
        }

        public static XElement FileNameElement(this XElement element)
        {
            return element.Element(FileNameTag);
        }

        public static XElement FileFormatOptionsElement(this XElement element)
        {
            return element.Element(FileFormatOptionsTag);
        }

        public static XElement PathElement(this XElement element)
        {
            return element.Element(PathTag);
        }

        /// <summary>
        /// Returns the View child element itself, not its text; the caller reads Value.
        /// </summary>
        public static XElement View(this XElement element)
        {
            return element.Element(ViewTag);
        }
    }
}
