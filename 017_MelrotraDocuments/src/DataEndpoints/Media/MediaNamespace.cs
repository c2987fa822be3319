using System.Xml.Linq;

namespace Melrotra.Documents.DataEndpoints.Media
{
    /// <summary>
    /// The namespace and root element of the custom XML part that stores a document's media.
    /// </summary>
    public static class MediaNamespace
    {
        public static readonly XNamespace Uri = MediaConstants.MediaNamespace;

        public const string RootNodeName = MediaConstants.MelrotraDocumentDataElementTag;
    }
}
