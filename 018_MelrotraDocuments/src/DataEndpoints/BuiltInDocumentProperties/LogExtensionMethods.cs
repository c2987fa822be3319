/*
 * Produces the message for an update of a built-in document property that does not exist, and logs
 * it as a warning. Using nameof keeps the type name in the text in step with the
 * BuiltInDocumentProperty class.
 */
namespace Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;

using Melrotra.Logging;

public static class LogExtensionMethods
{
	public static void LogBuiltInDocumentPropertyDoesNotExistWhileUpdating(this ILogger logger, string builtInDocumentPropertyName)
		=> logger.Warn(FormatBuiltInDocumentPropertyDoesNotExistWhileUpdating(builtInDocumentPropertyName));

	public static string FormatBuiltInDocumentPropertyDoesNotExistWhileUpdating(string builtInDocumentPropertyName)
		=> $"Cannot update {nameof(BuiltInDocumentProperty)} `{builtInDocumentPropertyName}` because {nameof(BuiltInDocumentProperty)} does not exist.";
}
