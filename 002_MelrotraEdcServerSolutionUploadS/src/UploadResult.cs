/*
 * Outcome of one uploaded file as shown to the user, pairing the file name with success,
 * processing steps and error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.EdcServer.SolutionUploadService
{
    /// <summary>
    /// Serializable because instances are kept in session state between the upload request and the
    /// request that displays the result.
    /// </summary>
    [Serializable]
    public class UploadResult
    {
        public UploadResult(string fileName, bool uploadSuccessfull, IEnumerable<string> performedProcessingSteps, string errorMessage)
        {
            this.FileName = fileName;
            this.Successful = uploadSuccessfull;
            this.PerformedProcessingSteps = performedProcessingSteps;
            this.ErrorMessage = errorMessage;
        }

        public virtual string FileName { get; private set; }

        public virtual bool Successful { get; private set; }

        public virtual IEnumerable<string> PerformedProcessingSteps { get; private set; }

        public virtual string ErrorMessage { get; private set; }

        /// <summary>
        /// Uses an empty step list, so the step display loop renders nothing.
        /// </summary>
        public static UploadResult CreateUnsuccessfulResult(string fileName, string errorMessage)
        {
            return new UploadResult(fileName, false, Enumerable.Empty<string>(), errorMessage);
        }
    }
}
