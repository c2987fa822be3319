using System;
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.DcmlTransformer.Transforming
{
    public static class TransformingLogExtensionMethods
    {
        /// <summary>
        /// Logged at debug level, so per-file failures appear only where debug output is enabled.
        /// </summary>
        public static void LogTransformingWithException(this ILogger logger, AbsoluteFilePath inputFilePath, Exception exception)
        {
            logger.Debug("Transforming file at `{0}` resulted in an exception `{1}`", inputFilePath, exception);
        }
    }
}
