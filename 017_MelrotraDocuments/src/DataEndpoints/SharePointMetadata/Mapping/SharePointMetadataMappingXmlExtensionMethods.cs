/*
 * Extension methods that read SharePoint metadata mapping entries from configuration XML. A caller
 * gets the mapping elements directly under a given element, then reads each entry's TargetName
 * attribute and the text of its Source child.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping {
	public static class SharePointMetadataMappingXmlExtensionMethods {
		public const string ConfigurationXmlTag = "SharePointMetadataDataEndPointMapping";
		public const string SourceElementTag = "Source";
		public const string ConditionElementTag = "Condition";
		public const string TargetNameAttributeName = "TargetName";

		public static IEnumerable<XElement> SharePointMetadataMappingElements(this XElement element) {
			return element.Elements(ConfigurationXmlTag);
		}

		public static string TargetNameAttribute(this XElement sharePointMetadataMappingElement) {
			return sharePointMetadataMappingElement.GetAttributeValueAsString(TargetNameAttributeName);
		}

		public static string SourceElementValue(this XElement sharePointMetadataMappingElement) {
			var sourceElement = sharePointMetadataMappingElement.Element(SourceElementTag);

			// Without a Source child the result is an empty string, never null.
			if (sourceElement == null) {
				return string.Empty;
			}

			return sourceElement.Value;
		}
	}
}
