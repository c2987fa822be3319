using System;
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.DcmlTransformer.Transforming
{
    public static class TransformingLogExtensionMethods
    {
        /// <summary>
        /// Logged at error level, so per-file failures appear wherever errors are logged.
        /// </summary>
        public static void LogTransformingWithException(this ILogger logger, AbsoluteFilePath inputFilePath, Exception exception)
        {
            logger.Error("Transforming file at `{0}` resulted in an exception `{1}`", inputFilePath, exception);
        }
    }
}
