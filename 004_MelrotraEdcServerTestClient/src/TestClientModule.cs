/*
 * Declares the application's Ninject bindings in four groups: the event broker, Caliburn.Micro
 * services, view models and models, and service consumers. View models and the shared services are
 * singletons, one instance for the app's lifetime. The consumers and the batch and configuration
 * models are transient and created fresh on each resolution. Types with the broker registration
 * step join the broker when activated, which depends on IEventBroker being a singleton so that
 * publishers and subscribers meet on one broker.
 */
using Appccelerate.EventBroker;

using Caliburn.Micro;

using Ninject.Modules;

using Melrotra.EdcServer.TestClient.ServiceConsumer;
using Melrotra.EdcServer.TestClient.ServiceConsumer.Json;
using Melrotra.EdcServer.TestClient.ServiceConsumer.Xml;
using Melrotra.EdcServer.TestClient.ServiceClient;
using Melrotra.EdcServer.TestClient.ServiceClient.Batch;
using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
using Melrotra.EdcServer.TestClient.ServiceClient.FileDownload;
using Melrotra.EdcServer.TestClient.ServiceClient.FileUpload;
using Melrotra.EdcServer.TestClient.ServiceClient.CleanUp;
using Melrotra.EdcServer.TestClient.ServiceClient.InstructionCreation;
using Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling;
using Melrotra.EdcServer.TestClient.ServiceClient.MasterProperty;
using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
using Melrotra.EdcServer.TestClient.ServiceClient.ReportDownload;
using Melrotra.EdcServer.TestClient.ServiceClient.Templates;
using Melrotra.EdcServer.TestClient.ServiceClient.Traffic;
using Melrotra.EdcServer.TestClient.ServiceClient.TemplateDownload;

namespace Melrotra.EdcServer.TestClient
{
    public class TestClientModule : NinjectModule
    {
        public override void Load()
        {
            LoadEventBrokerModule();
            LoadCaliburnModule();
            LoadClientUIModule();
            LoadClientServiceModule();
        }

        private void LoadEventBrokerModule()
        {
            // Must stay a singleton, because the registration step resolves the broker anew for
            // each instance. A transient broker would give every instance its own broker, and
            // events would not reach subscribers.
            Bind<IEventBroker>().To<EventBroker>().InSingletonScope();
        }

        private void LoadClientServiceModule()
        {
            // Callers of IEdcServiceConsumer get GenericEdcServerConsumer. The JSON and XML
            // consumers below are bound only to their own concrete types.
            Bind<IEdcServiceConsumer>().To<GenericEdcServerConsumer>().InTransientScope();

            // On each resolution the new consumer is first registered on the broker, so its
            // NewTrafficItem publication is wired. Initialize then adds its certificate callback.
            Bind<JsonEdcServiceConsumer>()
                .ToSelf()
                .InTransientScope()
                .OnActivationRegisterOnEventBroker()
                .OnActivation(x => x.Initialize());

            Bind<XmlEdcServiceConsumer>()
                .ToSelf()
                .InTransientScope()
                .OnActivationRegisterOnEventBroker()
                .OnActivation(x => x.Initialize());
        }

        private void LoadClientUIModule()
        {
            Bind<IShell>().To<ShellViewModel>().InSingletonScope();

            // View models with the broker step take part in broker topics. The others, such as the
            // service-client, batch and templates view models, are not registered automatically.
            Bind<INewOrderViewModel>()
                .To<NewOrderViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IServiceClientViewModel>().To<ServiceClientViewModel>().InSingletonScope();

            Bind<IFileUploadViewModel>()
                .To<FileUploadViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<INewInstructionViewModel>()
                .To<NewInstructionViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IPollInstructionStateViewModel>()
                .To<PollInstructionStateViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IReportDownloadViewModel>()
                .To<ReportDownloadViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IFileDownloadViewModel>()
                .To<FileDownloadViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IConfigureTestClientViewModel>().To<ConfigureTestClientViewModel>().InSingletonScope();

            Bind<ICleanUpViewModel>()
                .To<CleanUpViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<IBatchViewModel>().To<BatchViewModel>().InSingletonScope();
            Bind<ITemplatesViewModel>().To<TemplatesViewModel>().InSingletonScope();
            Bind<IMasterPropertyViewModel>().To<MasterPropertyViewModel>().InSingletonScope();

            Bind<ITrafficViewModel>()
                .To<TrafficViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            Bind<ITemplateDownloadViewModel>()
                .To<TemplateDownloadViewModel>()
                .InSingletonScope()
                .OnActivationRegisterOnEventBroker();

            // Singletons, so every consumer reads the same ServerUrl and OnExit saves the same
            // settings instance the UI changed.
            Bind<IConfigurationProvider>().To<ConfigurationProvider>().InSingletonScope();
            Bind<IUserSettings>().To<UserSettings>().InSingletonScope();
            // Transient, so each resolution gets a new model.
            Bind<IBatchModel>().To<BatchModel>().InTransientScope();
            Bind<IConfigurationModel>().To<ConfigurationModel>().InTransientScope();
        }

        private void LoadCaliburnModule()
        {
            Kernel.Bind<IWindowManager>().To<WindowManager>().InSingletonScope();
            Kernel.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();
        }
    }
}
