/*
 * Reads and writes single SharePoint properties in the custom XML part chosen by
 * SharePointMetadataCustomXmlPart. Both paths parse the part's Data afresh, encode the property
 * name with XmlLocalNameEncoder and match it against the local names of the property elements.
 * Update writes the changed XML back to Data, while Read only looks.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.Logging;

    public class AsposeSharePointMetadataAccess : ISharePointMetadataReader, IDataEndpointModifier<NameDataEndpointIdentifier>
    {
        public AsposeSharePointMetadataAccess(RuntimeContainerDependency<Document> document, ILogger logger)
        {
            this.document = document;
            this.logger = logger;
        }

        private readonly RuntimeContainerDependency<Document> document;
        private readonly ILogger logger;

        public void Update(NameDataEndpointIdentifier identifier, string value)
        {
            CustomXmlPart sharePointMetadataCustomXmlPart = this.document.Value.SharePointMetadataCustomXmlPart();
            // A document without the SharePoint part is left unchanged and, unlike a missing
            // property, nothing is logged.
            if (sharePointMetadataCustomXmlPart == null) { return; }

            XDocument sharePointMetadataDoc = sharePointMetadataCustomXmlPart.SharePointPropertiesDocument();
            List<XElement> sharePointMetadataElements = sharePointMetadataDoc.SharePointPropertiesElements().ToList();

            string encodedProperty = XmlLocalNameEncoder.Encode(identifier.Name);
            // Every element with the encoded name is collected, and each one gets the value.
            List<XElement> existingProperties = sharePointMetadataElements.Where(x => x.Name.LocalName.Equals(encodedProperty)).ToList();

            if (!existingProperties.Any())
            {
                logger.LogSharePointCustomXmlPartNotFound(encodedProperty, sharePointMetadataElements.Select(x => x.Name.LocalName));
                return;
            }

            foreach (XElement existingProperty in existingProperties)
            {
                existingProperty.Value = value;
                // Attributes with the local name nil, such as xsi:nil, are dropped so the element
                // isn't still marked as having no value after one was set.
                existingProperty.Attributes().Where(x => x.Name.LocalName == "nil").Remove();
            }


            // The XDocument is a copy parsed from Data, so without this write-back the changes
            // would be lost.
            sharePointMetadataCustomXmlPart.Data = Encoding.UTF8.GetBytes(sharePointMetadataDoc.ToString());
        }

        public string Read(string property)
        {
            var sharePointMetadataCustomXmlPart = this.document.Value.SharePointMetadataCustomXmlPart();
            if (sharePointMetadataCustomXmlPart == null)
            {
                return string.Empty;
            }
            var sharePointMetadataDoc = sharePointMetadataCustomXmlPart.SharePointPropertiesDocument();
            var sharePointMetadataElements = sharePointMetadataDoc.SharePointPropertiesElements().ToList();
            string encodedPropertyName = XmlLocalNameEncoder.Encode(property);
            // Only the first matching element is read, whereas Update writes to all of them; a
            // missing part, a missing property and an empty value all yield string.Empty.
            var propertyElement = sharePointMetadataElements.FirstOrDefault(x => x.Name.LocalName.Equals(encodedPropertyName));
            if (propertyElement == null)
            {
                return string.Empty; 
            }

            return propertyElement.Value; 
        }
    }
}
