using System;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Executes work asynchronously
    /// </summary>
    public interface IAsyncWorker : IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether the worker is running.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Gets a value indicating whether a cancellation has been requested.
        /// </summary>
        bool CancellationPending { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the worker reports progress.
        /// </summary>
        bool WorkerReportsProgress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the worker supports cancellation.
        /// </summary>
        bool WorkerSupportsCancellation { get; set; }

        /// <summary>
        /// Starts the work.
        /// </summary>
        void RunWorkerAsync();

        /// <summary>
        /// Starts the work with the given argument.
        /// </summary>
        /// <param name="argument">The argument passed to the work.</param>
        void RunWorkerAsync(object argument);

        /// <summary>
        /// Requests cancellation of the work.
        /// </summary>
        void CancelAsync();

        /// <summary>
        /// Reports the progress of the work.
        /// </summary>
        /// <param name="percentProgress">The progress in percent.</param>
        /// <param name="userState">The user state.</param>
        void ReportProgress(int percentProgress, object userState);
    }
}
