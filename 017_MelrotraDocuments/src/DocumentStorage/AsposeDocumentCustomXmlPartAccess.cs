/*
 * Reads and writes the compressed data string kept in an Aspose.Words document's custom XML part
 * for a namespace, as the storage end of the base class's Store and Load. Reading decodes the
 * part's bytes as UTF-8 text. Writing wraps the compressed string with CreateXmlElement and stores
 * it as UTF-8 bytes in the part that GetOrCreateCustomXmlPart returns.
 */
using System.Text;
using System.Xml.Linq;
using Aspose.Words;
using Aspose.Words.Markup;

namespace Melrotra.Documents.DocumentStorage
{
  public class AsposeDocumentCustomXmlPartAccess : DocumentCustomXmlPartAccessBase
  {
    private readonly RuntimeContainerDependency<Document> document;

    public AsposeDocumentCustomXmlPartAccess(RuntimeContainerDependency<Document> document, ZipXElementCompressor elementCompressor)
    : base(elementCompressor)
    {
      this.document = document;
    }

    protected override string GetData(XNamespace customXmlPartNamespace)
    {
      var customXmlPart = document.Value.GetCustomXmlPartWith(customXmlPartNamespace);
      // No part for the namespace gives null, which Load turns into a not-loaded result rather
      // than an error.
      if (customXmlPart == null)
      {
        return null;
      }

      return ParseCustomXmlPartUsingUtf8Encoding(customXmlPart);
    }

    protected override void SetData(string compressedData, XNamespace customXmlPartNamespace)
    {
      var customXmlPart = document.Value.GetOrCreateCustomXmlPart(customXmlPartNamespace);
      var xmlData = CreateXmlElement(compressedData, customXmlPartNamespace);
      customXmlPart.Data = Encoding.UTF8.GetBytes(xmlData);
    }

    private static string ParseCustomXmlPartUsingUtf8Encoding(CustomXmlPart customXmlPartWithNamespace)
    {
      return Encoding.UTF8.GetString(customXmlPartWithNamespace.Data);
    }
  }
}
