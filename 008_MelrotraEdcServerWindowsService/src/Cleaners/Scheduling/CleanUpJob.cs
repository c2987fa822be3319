using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melrotra.EdcServer.WindowsService.Cleaners.Steps;
using Melrotra.Logging;
using Quartz;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Scheduling
{
    /// <summary>
    /// A Quartz job that cleans up the temporary processing data.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global This class is instantiated by quartz.
    public class CleanUpJob : IJob
    {
        /// <summary>
        /// Key for the time span value in the job data map.
        /// </summary>
        public const string CleanUpOlderThanKey = "CleanUpOlderThan";

        private readonly IEnumerable<ICleanUpStep> cleanUpSteps;
        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="CleanUpJob"/> class.
        /// </summary>
        public CleanUpJob(IEnumerable<ICleanUpStep> cleanUpSteps, ILogger logger)
        {
            this.cleanUpSteps = cleanUpSteps;
            this.logger = logger;
        }

        /// <inheritdoc cref="IJob" />
        public Task Execute(IJobExecutionContext context)
        {
            // The fire time is the base for the deletion threshold. Without it no threshold can be
            // computed, so the run only logs a warning and does nothing.
            if (context.ScheduledFireTimeUtc is null)
            {
                logger.LogScheduledFireTimeNotSet();
                return Task.CompletedTask;
            }

            // Example: a fire time of 12:00 with a job value of 60 gives a threshold of 11:00.
            var deletionThreshold = GetDeletionThreshold(context);
            logger.LogScheduledCleanUpStarted(context.ScheduledFireTimeUtc.Value, deletionThreshold, context.NextFireTimeUtc);

            // The steps run in the order they were bound, and a later step depends on the
            // deletions made by an earlier one.
            foreach (var cleanUpStep in cleanUpSteps)
            {
                cleanUpStep.CleanBefore(deletionThreshold);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The job data value must be a boxed int giving minutes. Any other type fails the cast.
        /// The offset's clock value is used as it is, with no time zone conversion.
        /// </summary>
        private static DateTime GetDeletionThreshold(IJobExecutionContext context)
        {
            var timeSpanInMinutes = (int)context.JobDetail.JobDataMap[CleanUpOlderThanKey];
            var timeSpan = new TimeSpan(0, timeSpanInMinutes, 0);

            // ReSharper disable once PossibleInvalidOperationException It can and does happen. ScheduledFireTimeUtc is None when the clean-up job gets triggered by the trigger.
            return context.ScheduledFireTimeUtc.Value.DateTime - timeSpan;
        }
    }
}
