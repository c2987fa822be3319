/*
 * Evaluates to an empty string for the function name given at construction. It logs a warning
 * naming that function on every Evaluate call, so repeated evaluation logs repeatedly.
 */
using Melrotra.Logging;

namespace Melrotra.Functions.Unknown
{
    public class UnknownEvaluable : IEvaluable
    {
        private readonly ILogger logger;
        private readonly string unknownEvaluableName;

        public UnknownEvaluable(
            string unknownEvaluableName,
            ILogger logger)
        {
            this.unknownEvaluableName = unknownEvaluableName;
            this.logger = logger;
        }

        public string Evaluate()
        {
            logger.LogUnknownFunctionFound(unknownEvaluableName);
            return string.Empty;
        }
    }
}
