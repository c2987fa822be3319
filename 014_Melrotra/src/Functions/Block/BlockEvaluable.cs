/*
 * Joins evaluated arguments with a separator taken from the first argument, dropping null or empty
 * pieces and logging a warning when there is no separator.
 */
using System.Collections.Generic;
using System.Linq;
using Melrotra.Logging;

namespace Melrotra.Functions.Block
{
    public class BlockEvaluable : Function, IEvaluable
    {
        private readonly ILogger logger;

        public BlockEvaluable(ILogger logger)
        {
            this.logger = logger;
        }

        public string Evaluate()
        {
            // ToList evaluates every argument, including the separator, before any check runs.
            List<string> evaluatedArgs = Arguments.Select(x => x.Evaluate()).ToList();

            string separator = evaluatedArgs.FirstOrDefault();
            var args = evaluatedArgs
                .Skip(1);

            // This branch applies when there are no arguments, or when the first one evaluates to
            // null.
            if (separator == null)
            {
                logger.LogNoSeparatorDefined();
                return string.Empty;
            }
            
            // With the arguments ", ", "a", "", "b", the empty piece is dropped and the result is
            // "a, b".
            var filteredArgs = args
                .Where(x => !string.IsNullOrEmpty(x));

            return string.Join(separator, filteredArgs);
        }
    }
}
