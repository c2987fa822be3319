/*
 * Gathers the client's sub-screens into one object. Thirteen view models, one per service
 * operation or tool, arrive through the constructor and are exposed as properties that a view can
 * bind to. Nothing here calls into them or coordinates them, so each one handles its own work.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using Melrotra.EdcServer.TestClient.ServiceClient.Batch;
    using Melrotra.EdcServer.TestClient.ServiceClient.CleanUp;
    using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
    using Melrotra.EdcServer.TestClient.ServiceClient.FileDownload;
    using Melrotra.EdcServer.TestClient.ServiceClient.FileUpload;
    using Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation;
    using Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling;
    using Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty;
    using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
    using Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload;
    using Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload;
    using Melrotra.EdcServer.TestClient.ServiceClient.Templates;
    using Melrotra.EdcServer.TestClient.ServiceClient.Traffic;

    public class ServiceClientViewModel : IServiceClientViewModel
    {
        /// <summary>
        /// Takes every sub-view-model from the caller. The parameter order differs from the
        /// assignment order, so when adding one, check that the parameter and the property pair up.
        /// There is no null check, so a null argument simply becomes a null property.
        /// </summary>
        public ServiceClientViewModel(
            INewOrderViewModel newOrder, 
            IFileUploadViewModel fileUpload, 
            INewInstructionViewModel newInstructionViewModel, 
            IPollInstructionStateViewModel pollInstructionStateViewModel, 
            IReportDownloadViewModel reportDownload,
            IFileDownloadViewModel fileDownloadViewModel,
            IConfigureTestClientViewModel configureTestClientViewModel,
            ICleanUpViewModel cleanUpViewModel,
            IBatchViewModel batchViewModel,
            ITemplatesViewModel templatesViewModel,
            IMasterPropertyViewModel masterPropertyViewModel,
            ITrafficViewModel trafficViewModel,
            ITemplateDownloadViewModel templateDownloadViewModel)
        {
            this.NewOrder = newOrder;
            this.FileUpload = fileUpload;
            this.NewInstruction = newInstructionViewModel;
            this.PollInstructionState = pollInstructionStateViewModel;
            this.FileDownload = fileDownloadViewModel;
            this.Configuration = configureTestClientViewModel;
            this.CleanUp = cleanUpViewModel;
            this.Batch = batchViewModel;
            this.Templates = templatesViewModel;
            this.MasterProperty = masterPropertyViewModel;
            this.Traffic = trafficViewModel;
            this.ReportDownload = reportDownload;
            this.TemplateDownload = templateDownloadViewModel;
        }

        /// <summary>
        /// Each property below is set only by the constructor. The private setters stop outside
        /// code from swapping screens. The class raises no change notification, so a later
        /// replacement from inside would not reach a bound view.
        /// </summary>
        public INewOrderViewModel NewOrder { get; private set; }

        public IFileUploadViewModel FileUpload { get; private set; }

        public INewInstructionViewModel NewInstruction { get; private set; }

        public IPollInstructionStateViewModel PollInstructionState { get; private set; }

        /// <summary>
        /// Filled from the fifth constructor parameter, although it is assigned near the end of the
        /// constructor.
        /// </summary>
        public IReportDownloadViewModel ReportDownload { get; private set; }

        public IFileDownloadViewModel FileDownload { get; private set; }

        public IConfigureTestClientViewModel Configuration { get; private set; }

        public ICleanUpViewModel CleanUp { get; private set; }

        public IBatchViewModel Batch { get; private set; }

        public ITemplatesViewModel Templates { get; private set; }
        
        public IMasterPropertyViewModel MasterProperty { get; private set; }

        public ITrafficViewModel Traffic { get; private set; }

        public ITemplateDownloadViewModel TemplateDownload { get; private set; }
    }
}
