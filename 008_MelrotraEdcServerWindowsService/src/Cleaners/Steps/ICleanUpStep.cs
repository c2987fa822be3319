using System;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Steps
{
    /// <summary>
    /// Clean up step that gets added to the clean up job.
    /// </summary>
    public interface ICleanUpStep
    {
        /// <summary>
        /// Cleans up everything up the threshold.
        /// </summary>
        /// <param name="deletionThreshold">Decides if a resource gets deleted by comparing it with the threshold.</param>
        void CleanBefore(DateTime deletionThreshold);
    }
}
