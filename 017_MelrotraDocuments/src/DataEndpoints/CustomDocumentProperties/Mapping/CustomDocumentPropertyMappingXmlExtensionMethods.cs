/*
 * Reads custom document property mappings out of configuration XML. Callers take the mapping
 * children of a mappings element, then read each one's target name attribute and the text of its
 * Source child; the tag and attribute names are public constants.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping
{
    public static class CustomDocumentPropertyMappingXmlExtensionMethods
    {
        public const string ConfigurationXmlTag = "CustomDocumentPropertyDataEndPointMapping";
        public const string SourceElementTag = "Source";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";

        /// <summary>
        /// Matches direct children only, by ConfigurationXmlTag, and evaluates lazily on
        /// enumeration.
        /// </summary>
        public static IEnumerable<XElement> CustomDocumentPropertyMappingElements(this XElement dataEndpointMappingsElement)
        {
            return dataEndpointMappingsElement.Elements(ConfigurationXmlTag);
        }

        public static string TargetNameAttribute(this XElement customDocumentPropertyMappingElement)
        {
            return customDocumentPropertyMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
        }

        /// <summary>
        /// Returns an empty string when there is no Source child, so callers never receive null
        /// from here.
        /// </summary>
        public static string SourceElementValue(this XElement customDocumentPropertyMappingElement)
        {
            XElement sourceElement = customDocumentPropertyMappingElement.Element(SourceElementTag);

            return sourceElement == null
                        ? string.Empty
                        : sourceElement.Value;
        }
    }
}
