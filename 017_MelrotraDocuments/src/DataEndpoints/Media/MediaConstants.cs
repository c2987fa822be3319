namespace Melrotra.Documents.DataEndpoints.Media
{
    /// <summary>
    /// The root tag equals MelrotraElementTag in the custom XML part constants, but sits under a
    /// different namespace.
    /// </summary>
    public static class MediaConstants
    {
        public const string MelrotraDocumentDataElementTag = "melrotra";
        public const string MediaNamespace = "http://schemas.melrotra.com/Media";
    }
}
