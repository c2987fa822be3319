using Ninject;
using Ninject.Syntax;
using Quartz;
using Quartz.Spi;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Scheduling
{
    /// <summary>
    /// A Quartz job factory that uses the Ninject dependency resolver.
    /// </summary>
    public class NinjectJobFactory : IJobFactory
    {
        /// <summary>
        /// Jobs are built through the container so that their constructor dependencies, including
        /// all clean-up steps, are injected.
        /// </summary>
        private readonly IResolutionRoot resolutionRoot;

        /// <summary>
        /// Initializes a new instance of the <see cref="NinjectJobFactory"/> class.
        /// </summary>
        /// <param name="resolutionRoot">The root of all the registered services.</param>
        public NinjectJobFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        /// <inheritdoc cref="IJobFactory" />
        public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
        {
            // The job type is resolved by its runtime type. If the resolved object is not a job,
            // the result is null.
            return resolutionRoot.Get(bundle.JobDetail.JobType) as IJob;
        }

        /// <inheritdoc cref="IJobFactory" />
        public void ReturnJob(IJob job)
        {
            // Lets the container release the job after each run, since a new instance is resolved
            // for every execution.
            resolutionRoot.Release(job);
        }
    }
}
