/*
 * Builds a BackgroundWorker, returned as IAsyncWorker, with the work, progress and completion
 * handlers already attached. The worker is not started, so the caller still has to start it.
 */
using System.ComponentModel;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Creates background workers with the given handlers attached.
    /// </summary>
    public class AsynchronousWorkerFactory : IAsynchronousWorkerFactory
    {
        public IAsyncWorker CreateAsynchronousWorker(DoWorkEventHandler doWorkHandler, ProgressChangedEventHandler progressChangedEventHandler, RunWorkerCompletedEventHandler completedHandler)
        {
            var worker = new AsyncWorker();
            worker.DoWork += doWorkHandler;
            worker.ProgressChanged += progressChangedEventHandler;
            worker.RunWorkerCompleted += completedHandler;
            return worker;
        }

        /// <summary>
        /// Adds nothing to BackgroundWorker. It exists only so that the worker can be returned as
        /// IAsyncWorker.
        /// </summary>
        private class AsyncWorker : BackgroundWorker, IAsyncWorker
        {
        }
    }
}
