/*
 * Immutable result of ISolutionUploadService.UploadSolution: whether it succeeded, the processing
 * steps performed and the error text, all set once through the constructor.
 */
using System.Collections.Generic;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public class UploadSolutionResult
    {
        public UploadSolutionResult(bool successful, IEnumerable<string> performedProcessingSteps, string errorMessage)
        {
            this.Successful = successful;
            this.PerformedProcessingSteps = performedProcessingSteps;
            this.ErrorMessage = errorMessage;
        }

        public bool Successful { get; private set; }

        public IEnumerable<string> PerformedProcessingSteps { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
