/*
 * Extension methods that report a missing style: a warning with a fixed message, then a trace line
 * listing every available style name separated by commas.
 */
namespace Melrotra.Documents.DocumentFunctions.Style
{
	using System.Collections.Generic;
	using global::Melrotra.Logging;

	public static class LogExtensionMethods
	{
		public static void LogStyleNotFound(this ILogger logger, string styleThatIsNotFound, IEnumerable<string> availableStyles)
		{
			logger.Warn(FormatStyleNotFound(styleThatIsNotFound));
			logger.Trace($"Style `{styleThatIsNotFound}` not found amongst `{string.Join(", ", availableStyles)}`.");
		}

		/// <summary>
		/// Builds the warning text that LogStyleNotFound sends.
		/// </summary>
		public static string FormatStyleNotFound(string styleThatIsNotFound)
		{
			return $"Style `{styleThatIsNotFound}` not found. No style will be applied.";
		}
	}
}
