/*
 * Reads built-in document property mappings from configuration XML: callers pick the mapping
 * children of a mappings element, then read each one's target name attribute and its Source text.
 * The tag and attribute names are public constants so other code can match the same XML.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping
{
    public static class BuiltInDocumentPropertyMappingXmlExtensionMethods
    {
        public const string ConfigurationXmlTag = "BuiltInDocumentPropertyDataEndPointMapping";
        public const string SourceElementTag = "Source";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";

        /// <summary>
        /// Only direct children named by ConfigurationXmlTag are returned, lazily, so deeper nested
        /// mappings are not found.
        /// </summary>
        public static IEnumerable<XElement> BuiltInDocumentPropertyMappingElements(this XElement dataEndpointMappingsElement)
        {
            return dataEndpointMappingsElement.Elements(ConfigurationXmlTag);
        }

        public static string TargetNameAttribute(this XElement builtInDocumentPropertyMappingElement)
        {
            return builtInDocumentPropertyMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
        }

        /// <summary>
        /// Without a Source child this gives an empty string, not null.
        /// </summary>
        public static string SourceElementValue(this XElement builtInDocumentPropertyMappingElement)
        {
            XElement sourceElement = builtInDocumentPropertyMappingElement.Element(SourceElementTag);

            return sourceElement == null
                        ? string.Empty
                        : sourceElement.Value;
        }
    }
}
