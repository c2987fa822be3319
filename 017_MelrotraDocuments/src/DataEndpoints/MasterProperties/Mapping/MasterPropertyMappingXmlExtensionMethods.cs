/*
 * Extension methods that read master-property mapping entries from configuration XML. A caller
 * first enumerates the mapping elements directly under a parent element, then reads each entry's
 * target name, target field and source text. The constants fix the element and attribute names
 * that the XML must use.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping {
	public static class MasterPropertyMappingXmlExtensionMethods {
		public const string ConfigurationXmlTag = "MasterPropertyDataEndPointMapping";
		public const string SourceElementTag = "Source";
		public const string ConditionElementTag = "Condition";
		public const string TargetNameAttributeName = "TargetName";
		public const string TargetFieldAttributeName = "TargetField";

		public static IEnumerable<XElement> MasterPropertyMappingElements(this XElement dataEndpointMappingsElement) {
			return dataEndpointMappingsElement.Elements(ConfigurationXmlTag);
		}

		public static string TargetNameAttribute(this XElement masterPropertyMappingElement) {
			return masterPropertyMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
		}

		public static string TargetFieldAttribute(this XElement masterPropertyMappingElement) {
			return masterPropertyMappingElement.GetAttributeValueAsString(TargetFieldAttributeName);
		}

		public static string SourceElementValue(this XElement masterPropertyMappingElement) {
			var sourceElement = masterPropertyMappingElement.Element(SourceElementTag);

			// A missing Source child yields an empty string rather than null, so callers never get
			// null here.
			if (sourceElement == null) {
				return string.Empty;
			}

			return sourceElement.Value;
		}
	}
}
