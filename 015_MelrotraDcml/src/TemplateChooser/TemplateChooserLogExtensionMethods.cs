/*
 * Adds an ILogger extension that logs a warning with the exception attached. For the path C:\t\x
 * it gives: Oscl file `C:\t\x` was skipped.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System;
	using Melrotra.Logging;

	public static class TemplateChooserLogExtensionMethods
	{
		public static void LogOsclFileSkipped(this ILogger logger, Exception e, string absoluteFilePath)
		{
			logger.Warn(e, FormatOsclFileSkippedMessage(absoluteFilePath));
		}

		private static string FormatOsclFileSkippedMessage(string absoluteFilePath)
		{
			return "Oscl file `" + absoluteFilePath + "` was skipped";
		}
	}
}
