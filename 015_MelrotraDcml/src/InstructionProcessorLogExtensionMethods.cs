/*
 * Builds and logs the messages for statements that failed with an exception or whose element name
 * is not supported. Each message embeds the statement element's XML through XElement.ToString, so
 * the whole element, children included, appears in the log.
 */
using System;
using System.Xml.Linq;
using Melrotra.Logging;

namespace Melrotra.Dcml
{
    public static class InstructionProcessorLogExtensionMethods
    {
        /// <summary>
        /// Logged at error level with the exception attached; unsupported names are logged only as
        /// warnings.
        /// </summary>
        public static void LogCompletedWithException(this ILogger logger, XElement statementElement, Exception e)
        {
            logger.Error(e, FormatCompletedWithException(statementElement));
        }

        public static string FormatCompletedWithException(XElement statementElement)
        {
            return "\nException occurred when processing statement:\n" + statementElement + ".";
        }

        public static void LogFormatUnsupportedStatementElementName(this ILogger logger, XElement statementElement)
        {
            logger.Warn(FormatUnsupportedStatementElementName(statementElement));
        }

        public static string FormatUnsupportedStatementElementName(XElement statementElement)
        {
            return "Statement element name is not supported:\n`" + statementElement + "`.";
        }
    }
}
