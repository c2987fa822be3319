/*
 * Adapts NLog's Logger to ILogger: each logging method passes the shared Log helper the enabled
 * flag of its level and a lambda writing to that level. Where an exception is given, the lambda
 * passes it along as well. Formatting happens only after the level check, so disabled levels cost
 * no string.Format.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NLog;

namespace Melrotra.Logging
{
    [ExcludeFromCodeCoverage] // proxy class for logging framework without business logic.
    public class NLogLogger : ILogger
    {
        private readonly Logger logger;

        public NLogLogger(Logger log)
        {
            logger = log;
        }

        /// <summary>
        /// Lets callers such as MethodTraceLogInterceptor skip building costly messages when
        /// tracing is off.
        /// </summary>
        public bool IsTraceEnabled
        {
            get { return logger.IsTraceEnabled; }
        }

        public void Fatal(string logMessageFormatString, params object[] args)
        {
            Log(logger.IsFatalEnabled, m => logger.Fatal(m), logMessageFormatString, args);
        }

        public void Fatal(Exception exception, string logMessageFormatString, params object[] args)
        {
            // The lambda captures exception, so Log stays the same for overloads with and without
            // one.
            Log(logger.IsFatalEnabled, m => logger.Fatal(m, exception), logMessageFormatString, args);
        }

        public void Error(string logMessage, params object[] args)
        {
            Log(logger.IsErrorEnabled, m => logger.Error(m), logMessage, args);
        }

        public void Error(Exception exception, string logMessageFormatString, params object[] args)
        {
            Log(logger.IsErrorEnabled, m => logger.Error(m, exception), logMessageFormatString, args);
        }

        public void Warn(string logMessageFormatString, params object[] args)
        {
            Log(logger.IsWarnEnabled, m => logger.Warn(m), logMessageFormatString, args);
        }

        public void Warn(Exception exception, string logMessageFormatString, params object[] args)
        {
            Log(logger.IsWarnEnabled, m => logger.Warn(m, exception), logMessageFormatString, args);
        }

        public void Info(string logMessageFormatString, params object[] args)
        {
            Log(logger.IsInfoEnabled, m => logger.Info(m), logMessageFormatString, args);
        }

        public void Debug(string logMessageFormatString, params object[] args)
        {
            Log(logger.IsDebugEnabled, m => logger.Debug(m), logMessageFormatString, args);
        }

        public void Debug(Exception exception, string message, params object[] args)
        {
            Log(logger.IsDebugEnabled, m => logger.Debug(m, exception), message, args);
        }

        public void Trace(string logMessage, params object[] args)
        {
            Log(logger.IsTraceEnabled, m => logger.Trace(m), logMessage, args);
        }

        public void Trace(Exception exception, string message, params object[] args)
        {
            Log(logger.IsTraceEnabled, m => logger.Trace(m, exception), message, args);
        }

        /// <summary>
        /// Treats message as a composite format only when args are supplied. Warn("{0} files", 3)
        /// logs "3 files", while Warn("{x}") with no args logs "{x}" unchanged. With args present,
        /// malformed braces make string.Format throw FormatException.
        /// </summary>
        private static void Log(bool guard, Action<string> log, string message, object[] args)
        {
            if (guard)
            {
                log(args == null || args.Length == 0 ? message : string.Format(message, args));
            }
        }
    }
}
