/*
 * Finds the TemplateId child of an element, or null. XML names are case-sensitive, so a child
 * spelled TemplateID is not returned here.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.Templates
{
    public static class TemplateXmlExtensionMethods
    {
        public const string TemplateIdV0Tag = "TemplateID";
        public const string TemplateIdTag = "TemplateId";

        public static XElement TemplateIdElement(this XElement element)
        {
            return element.Element(TemplateIdTag);
        }
    }
}
