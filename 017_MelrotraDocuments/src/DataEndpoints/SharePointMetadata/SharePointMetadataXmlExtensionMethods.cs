/*
 * Finds the first documentManagement element anywhere in SharePoint property XML and returns its
 * direct children, one element per property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata {
	public static class SharePointMetadataXmlExtensionMethods {
		public const string SharePointPropertiesParentElementName = "documentManagement";

		public static IEnumerable<XElement> SharePointPropertiesElements(this XDocument sharePointXmlData) {
			var documentManagementElement = sharePointXmlData.XPathSelectElement($"//{SharePointPropertiesParentElementName}");

			// If the document has no such element, an empty sequence is returned instead of null.
			if (documentManagementElement == null) {
				return Enumerable.Empty<XElement>();
			}

			return documentManagementElement.Elements();
		}
	}
}
