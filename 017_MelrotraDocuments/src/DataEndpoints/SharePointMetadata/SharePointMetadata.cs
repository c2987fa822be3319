/*
 * A SharePoint metadata endpoint identified by the target property name, with a warning for a
 * property that cannot be found in the document's custom XML part data.
 */
using Melrotra.Logging;
using System.Collections.Generic;

namespace Melrotra.Documents.DataEndpoints.SharePointMetadata
{
    public class SharePointMetadata : DataEndpoint<NameDataEndpointIdentifier>
    {
        public SharePointMetadata(string name, string value)
            : base(new NameDataEndpointIdentifier(name), value)
        {
        }

        public string Name => Identifier.Name;
    }

    public static class SharePointMetadataLogExtensionMethods
    {
        public static void LogSharePointCustomXmlPartNotFound(this ILogger logger, string targetPropertyName, IEnumerable<string> sharePointProperties)
        {
            logger.Warn(FormatSharePointCustomXmlPartNotFound(targetPropertyName, sharePointProperties));
        }

        public static string FormatSharePointCustomXmlPartNotFound(string targetPropertyName, IEnumerable<string> sharePointProperties)
        {
            // Target X with properties A and B gives "... property `X` in custom XML parts data
            // `A, B` of document.", and an empty sequence leaves the second pair of backticks
            // empty.
            return "Can not find share point metadata property `" + targetPropertyName + "` in custom XML parts data `" + string.Join(", ", sharePointProperties) + "` of document.";
        }
    }
}
