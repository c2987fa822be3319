/*
 * Registers the application's own services in the Ninject kernel in five groups: infrastructure,
 * Caliburn.Micro window and event services, UI view models, the message host and solution loading.
 * Load runs the groups in a fixed sequence. The message host group uses Rebind, which drops any
 * earlier binding of the wrapper interface before adding its own. Several bindings are singletons
 * so that view models built separately still share one document, one settings object and one
 * message model.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
    using Melrotra.DcmlFormulaResolver.Messages;
    using Melrotra.DcmlFormulaResolver.OpenDocument;
    using Melrotra.DcmlFormulaResolverCore;
    using Melrotra.DcmlFormulaResolverCore.Settings;
    using Melrotra.Functions;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;

    using Appccelerate.IO;
    using Appccelerate.IO.Access;

    using Caliburn.Micro;

    using Ninject;
    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Modules;
    using Ninject.Syntax;

    public class DcmlFormulaResolverModule : NinjectModule
    {
        public override void Load()
        {
            this.BindInfrastructure();
            this.BindCaliburn();
            this.BindUI();
            this.BindMessageHost();
            this.BindSolutionLoading();
        }

        private void BindInfrastructure()
        {
            // One binding for two interfaces in singleton scope makes both resolve to the same
            // DocumentHost. The file panel writes the document through IDocumentHost, and the
            // result panel reads that same document through IDocumentProvider.
            this.Bind<IDocumentProvider, IDocumentHost>()
                .To<DocumentHost>().InSingletonScope();

            this.Bind<IUserSettings>()
                .To<UserSettings>().InSingletonScope();

            // Transient scope means every request for a connection, or for a Resolver below,
            // builds a new instance.
            this.Bind<IAdoConnection>()
                .To<AdoConnection>().InTransientScope();

            this.Bind<Resolver>().ToSelf().InTransientScope();
        }

        private void BindCaliburn()
        {
            this.Kernel.Bind<IWindowManager>().To<WindowManager>().InSingletonScope();
            this.Kernel.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();
        }

        private void BindUI()
        {
            // As a singleton, the shell is activated once, so a command-line file is opened only
            // once, and only after the message and result panels it holds listen for it.
            this.Bind<ShellViewModel>().ToSelf().InSingletonScope().OnActivation(
                instance => instance.OpenDocument.Initialize());

            this.Bind<OpenDocumentViewModel>().ToSelf().InSingletonScope();
        }

        private void BindMessageHost()
        {
            // A single MessageModel is shared by the parse error wrapper, the message panel and
            // the result panel. Registering it on the global event broker lets its topic
            // subscription receive fallback events.
            this.Bind<MessageModel>().ToSelf().InSingletonScope().RegisterOnGlobalEventBroker();

            // Replaces the plain wrappers of the instruction and data function parsers, so their
            // parse errors reach the message model.
            this.Rebind<IParseTreeWrapper<IEvaluable>>().To<ErrorInterceptingParseTreeWrapper>();
        }

        private void BindSolutionLoading()
        {
            // A factory-method binding without a scope is transient, so each request for
            // IEnvironment asks the access factory for a new environment.
            this.Bind<IEnvironment>().ToMethod(context => context.Kernel.Get<IAccessFactory>().CreateEnvironment());
            this.Bind<IMasterPropertySourceDefinitionLoader>().To<MasterPropertySourceDefinitionLoader>();
        }
    }
}
