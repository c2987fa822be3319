/*
 * Locates the SharePoint properties custom XML part of an Aspose document and parses its contents.
 * SharePointMetadataCustomXmlPart filters the document's custom XML parts by their Schemas list
 * using the private namespace helpers. SharePointPropertiesDocument then turns the chosen part's
 * bytes into an XDocument through TryParseXml.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Aspose.Words;
    using Aspose.Words.Markup;

    public static class AsposeSharePointMetadataXmlExtensionMethods
    {
        /// <summary>
        /// The value Schemas.IndexOf returns when the schema isn't listed.
        /// </summary>
        private const int IndexOfNonExistingNamespace = -1;
        private const string SharePointPropertiesMetaSchema = "http://schemas.microsoft.com/office/2006/metadata/properties/metaAttributes";

        public static CustomXmlPart SharePointMetadataCustomXmlPart(this Document document)
        {
            // Takes the first part that lists the properties namespace but not the metaAttributes
            // schema, and returns null when no part qualifies.
            return document.GetCustomXmlPartsWith("http://schemas.microsoft.com/office/2006/metadata/properties").FirstOrDefault(x => x.IsNotNamespace(SharePointPropertiesMetaSchema));
        }

        public static System.Xml.Linq.XDocument SharePointPropertiesDocument(this CustomXmlPart sharePointPropertiesCustomXmlPart)
        {
            XDocument result;
            // Data is decoded as UTF-8, and on malformed XML an empty XDocument is returned
            // instead of null, so callers always get a document.
            if (!TryParseXml(System.Text.Encoding.UTF8.GetString(sharePointPropertiesCustomXmlPart.Data), out result))
            {
                return new System.Xml.Linq.XDocument();
            }
            return result;
        }

        private static IEnumerable<CustomXmlPart> GetCustomXmlPartsWith(this Document document, string namespaceName)
        {
            return document.CustomXmlParts.Cast<CustomXmlPart>().Where(namespaceName.IsNamespace());
        }

        private static bool IsNotNamespace(this CustomXmlPart customXmlPart, string filteredNamespace)
        {
            return customXmlPart.Schemas.IndexOf(filteredNamespace) == IndexOfNonExistingNamespace;
        }

        private static System.Func<CustomXmlPart, bool> IsNamespace(this string namespaceName)
        {
            // Returns a predicate so it can be passed straight to Where.
            return current => current.Schemas.IndexOf(namespaceName) != IndexOfNonExistingNamespace;
        }

        private static bool TryParseXml(string xml, out XDocument result)
        {
            try
            {
                result = System.Xml.Linq.XDocument.Parse(xml);
                return true;
            }
            catch (XmlException)
            {
                result = null;
                return false;
            }
        }
    }
}
