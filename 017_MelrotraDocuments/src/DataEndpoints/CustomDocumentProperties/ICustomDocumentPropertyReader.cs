/*
 * Returns the string value of a named custom document property.
 */
namespace Melrotra.Documents.DataEndpoints.CustomDocumentProperties
{
    public interface ICustomDocumentPropertyReader
    {
        string Read(string customDocumentPropertyName);
    }
}
