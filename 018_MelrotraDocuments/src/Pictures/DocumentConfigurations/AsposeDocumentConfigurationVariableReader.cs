/*
 * Reads the configuration XML kept in a variable of the current Aspose document, decoding the
 * stored text with XmlConvert.DecodeName before parsing it. Without that variable an empty
 * WordMasterTemplateConfiguration root is returned instead, so callers receive a parsed document
 * either way.
 */
using System.Xml;
using System.Xml.Linq;
using Aspose.Words;

namespace Melrotra.Documents.Pictures.DocumentConfigurations
{
	public class AsposeDocumentConfigurationVariableReader : IDocumentConfigurationVariableReader
	{
		private readonly RuntimeContainerDependency<Document> document;

		public AsposeDocumentConfigurationVariableReader(RuntimeContainerDependency<Document> document)
		{
			this.document = document;
		}

		public XDocument ReadConfiguration()
		{
			if (document.Value.Variables.Contains("melrotraWordMasterTemplateConfiguration"))
			{
				string encodedDocumentConfiguration = this.document.Value.Variables["melrotraWordMasterTemplateConfiguration"];
				var decodedDocumentConfiguration = XmlConvert.DecodeName(encodedDocumentConfiguration);
				// XDocument.Parse throws XmlException when the decoded text is not well-formed
				// XML.
				return XDocument.Parse(decodedDocumentConfiguration);
			}

			return XDocument.Parse("<WordMasterTemplateConfiguration />");
		}
	}
}
