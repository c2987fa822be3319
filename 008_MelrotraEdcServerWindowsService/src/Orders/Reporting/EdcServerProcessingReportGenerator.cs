/*
 * Gathers processing events from the event broker into the report store, keyed by instruction
 * token, and on request turns one instruction's gathered events into an XML report file. That file
 * is saved as a temporary file under a new token and registered with the order state depot under
 * the given download name. GenerateReport does nothing if no events were stored for the
 * instruction, and CleanupReport discards the stored events. For a given instruction, the report
 * is only produced if GenerateReport runs before CleanupReport.
 */
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Melrotra.Configuration;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.Reporting;
using Melrotra.Documents.Reporting;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.EdcServer.WindowsService.Orders.Reporting
{
	public class EdcServerProcessingReportGenerator
	{
		private readonly IProcessingReportSaverFactory processingReportSaverFactory;
		private readonly ITokenGenerator tokenGenerator;
		private readonly IOrderStateDepot orderStateDepot;
		private readonly IPathResolverFactory pathResolverFactory;
		private readonly IEnvironmentFolder environmentFolder;
		private readonly Melrotra.Dcml.TemporaryFile.ITemporaryFileFactory temporaryFileFactory;
		private readonly IDateTimeProvider dateTimeProvider;
		private readonly IApplicationConfigurationReader applicationConfigurationReader;
		private readonly EdcServerProcessingReportStore edcServerProcessingReportStore;

		public EdcServerProcessingReportGenerator(
			IProcessingReportSaverFactory processingReportSaverFactory, 
			ITokenGenerator tokenGenerator, 
			IOrderStateDepot orderStateDepot,
			IPathResolverFactory pathResolverFactory,
			IEnvironmentFolder environmentFolder,
			Melrotra.Dcml.TemporaryFile.ITemporaryFileFactory temporaryFileFactory,
			IDateTimeProvider dateTimeProvider,
			IApplicationConfigurationReader applicationConfigurationReader,
			EdcServerProcessingReportStore edcServerProcessingReportStore)
		{
			this.processingReportSaverFactory = processingReportSaverFactory;
			this.tokenGenerator = tokenGenerator;
			this.orderStateDepot = orderStateDepot;
			this.pathResolverFactory = pathResolverFactory;
			this.environmentFolder = environmentFolder;
			this.temporaryFileFactory = temporaryFileFactory;
			this.dateTimeProvider = dateTimeProvider;
			this.applicationConfigurationReader = applicationConfigurationReader;
			this.edcServerProcessingReportStore = edcServerProcessingReportStore;
		}

		[EventSubscription("topic://InstructionProcessingEventOccurred", typeof(OnPublisher))]
		public virtual void HandleInstructionProcessingEventOccurred(InstructionProcessingEventArgs eventArgs)
		{
			// The instruction metadata must carry EdcServerInstructionMetadata, otherwise the cast
			// throws.
			var edcServerInstructionMetadata = (EdcServerInstructionMetadata)eventArgs.Metadata.Data;
			this.edcServerProcessingReportStore.AddInstructionProcessingEvent(edcServerInstructionMetadata.InstructionToken, eventArgs.Event);
		}

		[EventSubscription("topic://StatementProcessingEventOccurred", typeof(OnPublisher))]
		public virtual void HandleStatementProcessingEventOccurred(StatementProcessingEventArgs eventArgs)
		{
			var edcServerStatementMetadata = (EdcServerStatementMetadata)eventArgs.Metadata.Data;
			// The full statement metadata is passed along because the store groups statement
			// events by it.
			this.edcServerProcessingReportStore.AddStatementProcessingEvent(edcServerStatementMetadata.InstructionToken, eventArgs.Metadata, eventArgs.Event);
		}

		public virtual void GenerateReport(string orderToken, string instructionToken, string reportFileName)
		{
			// With no recorded events, no file is saved and no report is registered, so a later
			// download for this instruction fails with not-found.
			if (!this.edcServerProcessingReportStore.HasReportFor(instructionToken))
			{
				return;
			}

			var processingReport = this.edcServerProcessingReportStore.GetReport(instructionToken);
			var file = this.processingReportSaverFactory.GetXmlProcessingReportSaver().Save(processingReport);

			// The new token becomes the identifier under which the temporary report file is saved.
			var fileToken = this.tokenGenerator.New();

			// The resolver is built for the environment folder with no custom shortcuts.
			IPathResolver pathResolver = this.pathResolverFactory.Create(this.environmentFolder, CustomShortcuts.Empty);
			var absoluteFilePath = this.temporaryFileFactory.CreateSaver(this.dateTimeProvider, this.applicationConfigurationReader, pathResolver).Save(fileToken, file);
			// AddReport ignores an unknown order, so a report generated after the order was
			// deleted is saved to disk but never registered.
			this.orderStateDepot.AddReport(orderToken, instructionToken, absoluteFilePath, reportFileName);
		}

		public virtual void CleanupReport(string instructionToken)
		{
			this.edcServerProcessingReportStore.RemoveReport(instructionToken);
		}
	}
}
