/*
 * Namespace of SharePoint metadata properties, and the name of the attribute that marks a field as
 * empty.
 */
namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    public static class SharePointMetadataConstants
    {
        public const string SharePointMetadataNamespace = @"http://schemas.microsoft.com/office/2006/metadata/properties";
        public const string IndicatingEmptyFieldAttributeName = "nil";
    }
}
