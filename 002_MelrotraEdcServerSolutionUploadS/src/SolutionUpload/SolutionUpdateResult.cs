/*
 * Immutable outcome of a solution update. Because the constructor is private, instances come only
 * from the two factory methods, which set every property once.
 */
using System.Collections.Generic;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public class SolutionUpdateResult
    {
        private SolutionUpdateResult()
        {   
        }

        public virtual bool Successful { get; private set; }

        public virtual IEnumerable<string> PerformedProcessingSteps { get; private set; }

        public virtual string ErrorMessage { get; private set; }

        /// <summary>
        /// A successful result always carries an empty error message, never null.
        /// </summary>
        public static SolutionUpdateResult CreateSuccessfulResult(IEnumerable<string> performedProcessingSteps)
        {
            return new SolutionUpdateResult
                       {
                           Successful = true,
                           PerformedProcessingSteps = performedProcessingSteps,
                           ErrorMessage = string.Empty
                       };
        }

        /// <summary>
        /// Stores the given steps and error text exactly as passed, without copying them or
        /// checking for null.
        /// </summary>
        public static SolutionUpdateResult CreateFaultyResult(IEnumerable<string> performedProcessingSteps, string errorMessage)
        {
            return new SolutionUpdateResult
                       {
                           Successful = false,
                           PerformedProcessingSteps = performedProcessingSteps,
                           ErrorMessage = errorMessage
                       };
        }
    }
}
