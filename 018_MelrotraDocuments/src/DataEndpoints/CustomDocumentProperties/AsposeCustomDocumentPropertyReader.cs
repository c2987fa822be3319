/*
 * Reads a custom property of the container-held Aspose document as text. It returns an empty
 * string for an unknown name and otherwise the property's ToString result.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties;

using Aspose.Words;

public class AsposeCustomDocumentPropertyReader : ICustomDocumentPropertyReader
{
	private readonly RuntimeContainerDependency<Document> document;

	public AsposeCustomDocumentPropertyReader(RuntimeContainerDependency<Document> document) => this.document = document;

	public string Read(string customDocumentPropertyName)
	{
		var customDocumentProperty = document.Value.CustomDocumentProperties[customDocumentPropertyName];
		return customDocumentProperty is null ? string.Empty : customDocumentProperty.ToString();
	}
}
