using Appccelerate.Bootstrapper;
using Melrotra.EdcServer.WindowsService.Bootstrapping;
using Melrotra.EdcServer.WindowsService.Cleaners.Scheduling;

using Appccelerate.Formatters;
using Ninject.Syntax;
using Quartz;
using Quartz.Impl;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Bootstrapping
{
    /// <inheritdoc cref="IBootstrappingExtension" />
    // ReSharper disable once ClassNeverInstantiated.Global This class *is* instantiated late, globally.
    public class CleanUp : IBootstrappingExtension
    {
        /// <inheritdoc cref="IBootstrappingExtension" />
        public string Name => GetType().FullNameToString();

        /// <summary>
        /// Set only by Start, so Shutdown must not be called before Start.
        /// </summary>
        private IScheduler scheduler;

        /// <summary>
        /// The clean up interval in minutes.
        /// </summary>
        public int CleanUpInterval { get; set; }

        /// <summary>
        /// Age in minutes to match for deletion.
        /// </summary>
        public int CleanUpOlderThan { get; set; }

        /// <inheritdoc cref="IBootstrappingExtension" />
        public string Describe()
        {
            // CleanUpInterval sets how often the job runs and, through the job data,
            // CleanUpOlderThan how old an order must be to be deleted. Both values are in minutes.
            return "starts up the scheduler for cleaning-up orders and files";
        }

        public void Start(IResolutionRoot resolutionRoot)
        {
            scheduler = StartScheduler(resolutionRoot);
        }

        public void Shutdown()
        {
            scheduler.Shutdown().GetAwaiter().GetResult();
        }

        private IScheduler StartScheduler(IResolutionRoot resolutionRoot)
        {
            var schedulerFactory = new StdSchedulerFactory();
            var scheduler = schedulerFactory.GetScheduler().GetAwaiter().GetResult();
            // The job factory is set before the scheduler starts, so every job is created through
            // the container.
            scheduler.JobFactory = new NinjectJobFactory(resolutionRoot);
            scheduler.Start().GetAwaiter().GetResult();

            // The job reads the age limit back under this key, and the value must stay an int.
            var job = JobBuilder.Create<CleanUpJob>()
                .WithIdentity("CleanUp job")
                .WithDescription("cleans up orders older than the configured time span")
                .UsingJobData(CleanUpJob.CleanUpOlderThanKey, CleanUpOlderThan)
                .Build();

            // The job fires once at start-up and then repeats every interval for as long as the
            // service runs.
            var trigger = TriggerBuilder.Create()
                .StartNow()
                .WithSimpleSchedule(b => b.WithIntervalInMinutes(CleanUpInterval).RepeatForever().Build())
                .WithIdentity("CleanUp trigger")
                .WithDescription("triggers the clean up job")
                .Build();

            scheduler.ScheduleJob(job, trigger).GetAwaiter().GetResult();
            return scheduler;
        }
    }
}
