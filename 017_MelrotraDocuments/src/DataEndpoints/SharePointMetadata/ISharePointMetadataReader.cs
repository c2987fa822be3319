/*
 * Returns the string value of a named SharePoint metadata property.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    public interface ISharePointMetadataReader
    {
        string Read(string property);
    }
}
