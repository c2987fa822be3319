/*
 * Registers the application's own services in the Ninject kernel. These are the language and
 * translation services, the Caliburn.Micro window manager and event aggregator, the shell, the
 * section host models, the solution-loading configuration and the four commands. Load calls the
 * groups in a fixed sequence, but a binding is only used when something is resolved, so the
 * sequence does not change what gets built. Singleton bindings share one instance per kernel,
 * while transient ones, and bindings that set no scope, build a new object for every request.
 */
using Appccelerate.IO;
using Appccelerate.IO.Access;
using Caliburn.Micro;
using Ninject;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.EntryAssemblyVersionInformation;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Configuration;
using Melrotra.Documents.DocumentFunctions.Evaluating;
using Melrotra.Documents.DocumentStorage;
using Melrotra.Documents.SmartContents.Inserting;
using Melrotra.Documents.Templates.Loading;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Dcml.Solutions;
using Melrotra.Functions.Evaluating;
using Melrotra.Functions.Replacing;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.Logging;
using Melrotra.Solutions;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.SmartTemplateUpdater.Commands;
using Melrotra.SmartTemplateUpdater.FunctionButtons;
using Melrotra.SmartTemplateUpdater.MasterTemplates;
using Melrotra.SmartTemplateUpdater.Messages;
using Melrotra.SmartTemplateUpdater.OpenSolution;
using Melrotra.SmartTemplateUpdater.SmartTemplateFilter;
using Melrotra.SmartTemplateUpdater.SmartTemplateInfo;
using Melrotra.SmartTemplateUpdater.SmartTemplates;
using Melrotra.Translations;
using Melrotra.UserProperties.Configuration;
using Melrotra.UserProperties.Loading;

namespace Melrotra.SmartTemplateUpdater
{
    public class SmartTemplateUpdaterModule : NinjectModule
    {
        public override void Load()
        {
            BindInfrastructure();
            BindCaliburn();
            BindUI();
            BindHost();
            BindSolutionLoading();
            BindCommand();
        }

        private void BindInfrastructure()
        {
            // One LanguageContext instance serves both interfaces, so a change made through
            // ILanguageContextHost is seen by every ILanguageContext consumer.
            Bind<ILanguageContext, ILanguageContextHost>().To<LanguageContext>()
                                                          .InSingletonScope();

            // Transient scope gives each consumer its own reader.
            Bind<ITranslationDataTableReader>().To<TranslationDataTableReader>()
                                               .InTransientScope();

            // As with the language context, a single Translator serves both the reading and the
            // modifying interface, so changes made through ITranslatorModifier reach every
            // ITranslator user.
            Bind<ITranslator, ITranslatorModifier>().To<Translator>()
                                                    .InSingletonScope();

            // Every resolution creates a separate connection object; none is shared between
            // consumers.
            Bind<IAdoConnection>().To<AdoConnection>().InTransientScope();
        }

        private void BindCaliburn()
        {
            // A single event aggregator is needed so that publishers and subscribers meet on the
            // same instance.
            Kernel.Bind<IWindowManager>().To<WindowManager>()
                  .InSingletonScope();
            Kernel.Bind<IEventAggregator>().To<EventAggregator>()
                  .InSingletonScope();
        }

        private void BindUI()
        {
            // Singleton scope means the window and anything else that resolves the shell share one
            // root view model and its sections.
            Bind<ShellViewModel>().ToSelf().InSingletonScope();
        }

        private void BindHost()
        {
            // Each host model is a singleton that is also registered on the global event broker,
            // so exactly one instance per host type receives published events and holds that
            // section's state.
            Bind<MasterTemplatesHostModel>().ToSelf().InSingletonScope()
                                            .RegisterOnGlobalEventBroker();

            Bind<SmartTemplatesHostModel>().ToSelf().InSingletonScope()
                                           .RegisterOnGlobalEventBroker();

            Bind<SmartTemplateInfoHostModel>().ToSelf().InSingletonScope()
                                              .RegisterOnGlobalEventBroker();

            Bind<SmartTemplateFilterHostModel>().ToSelf().InSingletonScope()
                                                .RegisterOnGlobalEventBroker();

            Bind<FunctionButtonsHostModel>().ToSelf().InSingletonScope()
                                            .RegisterOnGlobalEventBroker();

            Bind<MessagesHostModel>().ToSelf().InSingletonScope()
                                     .RegisterOnGlobalEventBroker();

            // They subscribe to the host models when built, so each is built once.
            Bind<OpenSolutionHostModel>().ToSelf().InSingletonScope();
            Bind<SmartTemplatesUpdateHostModel>().ToSelf().InSingletonScope();
        }

        private void BindSolutionLoading()
        {
            // No scope is given, so the environment is created anew from IAccessFactory each time
            // it is requested.
            Bind<IEnvironment>().ToMethod(context => context.Kernel.Get<IAccessFactory>().CreateEnvironment());

            // None of these four bindings names a scope, so Ninject creates a new instance per
            // request.
            Bind<IMasterPropertySourceDefinitionLoader>().To<MasterPropertySourceDefinitionLoader>();
            Bind<IMelrotraConfigurationFilePathRegistryReader>().To<MelrotraConfigurationFilePathRegistryReader>();
            Bind<ISolutionLocationConfiguration>().To<PrimarySolutionFilePathConfiguration>();
            Bind<IApplicationConfigurationReader>().To<ApplicationConfigurationReader>();
        }

        private void BindCommand()
        {
            // Commands are transient, so each consumer receives its own command object.
            Bind<IOpenFolderCommand>().To<OpenFolderCommand>().InTransientScope();
            Bind<IOpenTemplateCommand>().To<OpenTemplateCommand>().InTransientScope();
            Bind<IUpdateTemplateCommand>().To<UpdateTemplateCommand>().InTransientScope();
            Bind<IUpdateTemplateByMasterTemplateCommand>().To<UpdateTemplateByMasterTemplateCommand>().InTransientScope();
        }

        private static readonly System.Type FeatureType = typeof (IFunctionEvaluator);
    }
}
