/*
 * Acts as the fallback applicable: it logs a warning with the unrecognised name and then blanks
 * the text of the target node. The node must be a Run for the cast to succeed.
 */
using Aspose.Words;
using Melrotra.Logging;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public class UnknownApplicable : IApplicable
    {
        private readonly ILogger logger;
        private readonly string unknownApplicableName;

        public UnknownApplicable(string unknownApplicableName, ILogger logger)
        {
            this.unknownApplicableName = unknownApplicableName;
            this.logger = logger;
        }

        public void ApplyAt(Node position)
        {
            logger.LogUnknownApplicableFound(unknownApplicableName);

            ((Run)position).Text = string.Empty;
        }
    }
}
