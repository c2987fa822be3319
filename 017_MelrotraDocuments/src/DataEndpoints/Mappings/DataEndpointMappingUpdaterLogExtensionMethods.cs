/*
 * Builds and logs, at warning level, the message for a conditional mapping that could not be
 * executed, naming the mapping's runtime type.
 */
using System;
using Appccelerate.Formatters;
using Melrotra.Logging;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public static class DataEndpointMappingUpdaterLogExtensionMethods
    {
        public static void LogQueryingUpdaterFactoryException(this ILogger logger, Exception exception, ConditionalMapping mapping)
        {
            logger.Warn(exception, FormatQueryingUpdaterFactoryExceptionMessage(mapping));
        }

        public static string FormatQueryingUpdaterFactoryExceptionMessage(ConditionalMapping mapping)
        {
            // No culture is passed here, unlike the updater message. The only argument is a type
            // name string.
            return string.Format(
                "Exception occurred while executing conditional mapping of type `{0}`.",
                mapping.GetType().FullNameToString()
            );
        }
    }
}
