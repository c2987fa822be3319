using System.ComponentModel;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Creates an instance of an <see cref="IAsyncWorker"/>
    /// </summary>
    public interface IAsynchronousWorkerFactory
    {
        /// <summary>
        /// Creates an instance of <see cref="IAsyncWorker"/>
        /// </summary>
        /// <param name="doWorkHandler">The do work handler.</param>
        /// <param name="progressChangedEventHandler">The progress changed event handler.</param>
        /// <param name="completedHandler">The completed handler.</param>
        /// <returns>An new instance of <see cref="IAsyncWorker"/></returns>
        IAsyncWorker CreateAsynchronousWorker(DoWorkEventHandler doWorkHandler, ProgressChangedEventHandler progressChangedEventHandler, RunWorkerCompletedEventHandler completedHandler);
    }
}
