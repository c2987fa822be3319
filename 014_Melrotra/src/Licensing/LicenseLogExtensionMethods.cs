/*
 * Collects the logger messages of the licensing code in one place, each quoting the license file
 * path in backticks. Problems with a license's content, dates or file access are logged as
 * warnings. A file that is not XML is logged only at debug level, since the checker also warns
 * that the same file is invalid.
 */
using System;
using System.Xml;

using Appccelerate.IO;

using Melrotra.Logging;

namespace Melrotra.Licensing
{
	public static class LicenseLogExtensionMethods
	{
		public static void LogAccessDeniedOnLicenseFile(
			this ILogger logger,
			UnauthorizedAccessException exception,
			AbsoluteFilePath licenseFilePath)
		{
			logger.Warn(exception, FormatAccessDeniedOnLicenseFileMessage(licenseFilePath));
		}

		/// <summary>
		/// Public so the access-denied message text can be produced on its own, without a logger.
		/// </summary>
		public static string FormatAccessDeniedOnLicenseFileMessage(AbsoluteFilePath licenseFilePath)
		{
			return "Access denied on license file: `" + licenseFilePath + "`";
		}

		public static void LogLicenseStartOfValidityDateCouldNotBeParsed(this ILogger logger, string startDate, AbsoluteFilePath licenseFilePath)
		{
			logger.Warn("License validity start date `" + startDate + "` could not be parsed: `" + licenseFilePath + "`.");
		}

		public static void LogLicenseExpirationDateCouldNotBeParsed(this ILogger logger, string expirationDate, AbsoluteFilePath licenseFilePath)
		{
			logger.Warn("License validity expiration date `" + expirationDate + "`could not be parsed: `" + licenseFilePath + "`.");
		}

		public static void LogLicenseIsInvalid(this ILogger logger, AbsoluteFilePath licenseFilePath)
		{
			logger.Warn("License file is invalid: `" + licenseFilePath + "`");
		}

		public static void LogFileIsNotXml(this ILogger logger, XmlException e, AbsoluteFilePath licenseFilePath)
		{
			logger.Debug(e, "License file is not a valid xml: `" + licenseFilePath + "`");
		}

		public static void LogLicenseIsExpired(this ILogger logger, AbsoluteFilePath licenseFilePath)
		{
			logger.Warn("License file is expired: `" + licenseFilePath + "`");
		}
	}
}
