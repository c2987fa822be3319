/*
 * Reads content control title mappings from configuration XML. Callers first take the matching
 * children of a mappings element, then read each mapping's target name and its Source text, using
 * the shared public tag and attribute constants.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping
{
    public static class ContentControlTitleMappingXmlExtensionMethods
    {
        public const string ConfigurationXmlTag = "ContentControlTitleDataEndPointMapping";
        public const string SourceElementTag = "Source";
        public const string ConditionElementTag = "Condition";
        public const string TargetNameAttributeName = "TargetName";
        
        /// <summary>
        /// Only immediate children with the ConfigurationXmlTag name match, and the sequence is
        /// evaluated lazily.
        /// </summary>
        public static IEnumerable<XElement> ContentControlTitleMappingElements(this XElement dataEndpointMappingsElement)
        {
            return dataEndpointMappingsElement.Elements(ConfigurationXmlTag);
        }

        public static string TargetNameAttribute(this XElement contentControlTitleMappingElement)
        {
            return contentControlTitleMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
        }

        /// <summary>
        /// A missing Source gives an empty string. Otherwise XElement.Value joins all descendant
        /// text, so &lt;Source&gt;a&lt;b&gt;c&lt;/b&gt;&lt;/Source&gt; yields "ac".
        /// </summary>
        public static string SourceElementValue(this XElement contentControlTitleMappingElement)
        {
            XElement sourceElement = contentControlTitleMappingElement.Element(SourceElementTag);

            return sourceElement == null
                        ? string.Empty
                        : sourceElement.Value;
        }
    }
}
