/*
 * Declares the logging contract with one method group per level, from Fatal down to Trace. Each
 * method takes a format string and its arguments, and every level except Info also has an overload
 * that takes an exception.
 */
using System;

namespace Melrotra.Logging
{
    /// <summary>
    /// Writes log messages; the format arguments are applied only when the level is enabled.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Callers can check this before building trace arguments, because params arguments are
        /// evaluated before the call even when the level is off.
        /// </summary>
        bool IsTraceEnabled { get; }

        void Fatal(string logMessageFormatString, params object[] args);

        void Fatal(Exception exception, string logMessageFormatString, params object[] args);

        void Error(string logMessage, params object[] args);

        void Error(Exception exception, string logMessageFormatString, params object[] args);

        void Warn(string logMessageFormatString, params object[] args);

        void Warn(Exception exception, string logMessageFormatString, params object[] args);

        void Info(string logMessageFormatString, params object[] args);

        void Debug(string logMessageFormatString, params object[] args);

        void Debug(Exception exception, string message, params object[] args);

        void Trace(string logMessage, params object[] args);

        void Trace(Exception exception, string message, params object[] args);
    }
}
