/*
 * Collects the processing events published on the event broker into a ProcessingReportStore and
 * writes the stored report to a file on request. Both subscription handlers run on the publisher's
 * thread and only append to the store. GenerateReport takes a snapshot of the store and serializes
 * it with the XML saver. It then resolves the target shortcut path against the environment folder
 * with no custom shortcuts and saves the bytes under the given file name. If the path cannot be
 * resolved, it logs a warning and writes nothing.
 */
using Appccelerate.EventBroker;
using Appccelerate.IO;
using Melrotra.Documents.Reporting;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Path = System.IO.Path;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReportGenerator
    {
        private readonly ProcessingReportStore processingReportStore;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly ILogger logger;
        private readonly IProcessingReportSaverFactory processingReportSaverFactory;
        private readonly IFileSystem fileSystem;

        public ProcessingReportGenerator(IProcessingReportSaverFactory processingReportSaverFactory,
            IFileSystem fileSystem,
            ProcessingReportStore processingReportStore,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            ILogger logger)
        {
            this.processingReportSaverFactory = processingReportSaverFactory;
            this.fileSystem = fileSystem;
            this.processingReportStore = processingReportStore;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.logger = logger;
        }

        [EventSubscription(
            "topic://StatementProcessingEventOccurred",
            typeof(Appccelerate.EventBroker.Handlers.OnPublisher))]
        public virtual void HandleStatementProcessingEventOccurred(
            StatementProcessingEventArgs eventArgs)
        {
            // Events are keyed by statement metadata, so each statement's events end up in their
            // own Document section of the report.
            processingReportStore.AddStatementProcessingEvent(eventArgs.Metadata, eventArgs.Event);
        }

        [EventSubscription(
            "topic://InstructionProcessingEventOccurred",
            typeof(Appccelerate.EventBroker.Handlers.OnPublisher))]
        public virtual void HandleInstructionProcessingEventOccurred(
            InstructionProcessingEventArgs eventArgs)
        {
            processingReportStore.AddInstructionProcessingEvent(eventArgs.Event);
        }

        public virtual void GenerateReport(ShortcutPath path, string reportFilename)
        {
            var report = processingReportStore.GetReport();

            var reportXml = processingReportSaverFactory.GetXmlProcessingReportSaver().Save(report);

            // The report is serialized before the path is resolved, so serialization still runs
            // when the path turns out to be unresolvable.
            var pathResolverResult = pathResolverFactory.Create(environmentFolder, CustomShortcuts.Empty).Resolve(path);
            if (!pathResolverResult.Resolved)
            {
                logger.LogCannotResolveReportPath(path);
                return;
            }

            // Path.Combine places reportFilename inside the resolved folder; the saved bytes are
            // the XML produced above.
            fileSystem.SaveTo(Path.Combine(pathResolverResult.ResolvedPath, reportFilename), reportXml);
        }
    }
}
