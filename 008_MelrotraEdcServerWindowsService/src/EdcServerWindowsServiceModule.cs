/*
 * Registers the service's own Ninject bindings: the WCF contract implementation, configuration and
 * environment access, document creator and editor factories, token and time providers, language
 * context, translation and ADO data access, and the wizard loader. Most services are transient, so
 * each resolution builds a fresh object. The translator is the only singleton, and the language
 * context lives in the statement scope. The document creator, the document editor and the wizard
 * loader are each registered on the global event broker and each defines a statement scope.
 */
using Appccelerate.IO.Access;
using Ninject;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Configuration;
using Melrotra.Dcml;
using Melrotra.Dcml.Creating;
using Melrotra.Dcml.Delivering.Download;
using Melrotra.Dcml.Editing;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Dcml.MasterProperties.Loading;
using Melrotra.EdcServer.WindowsService.Contract;
using Melrotra.EdcServer.WindowsService.Creating;
using Melrotra.EdcServer.WindowsService.Editing;
using Melrotra.EdcServer.WindowsService.Wizard;
using Melrotra.Languages;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Melrotra.Translations;

namespace Melrotra.EdcServer.WindowsService;

public class EdcServerWindowsServiceModule : NinjectModule
{
    public override void Load()
    {
        Bind<IEdcServerWindowsService>().To<EdcServerWindowsService>().InTransientScope();
        Bind<IApplicationConfigurationReader>().To<ApplicationConfigurationReader>().InTransientScope();
        // No scope is given, so Ninject's default transient scope applies: every resolution gets
        // an IAccessFactory from the kernel and asks it for a new environment.
        Bind<IEnvironment>().ToMethod(context => context.Kernel.Get<IAccessFactory>().CreateEnvironment());

        Bind<IMasterPropertySourceDefinitionLoader>().To<MasterPropertySourceDefinitionLoader>().InTransientScope();

        // DocumentsSolutionContainer is bound to itself in the solution scope. The three
        // container-value bindings below read their data items from it.
        NinjectScopes.InSolutionScope<DocumentsSolutionContainer>(Bind<DocumentsSolutionContainer>().ToSelf());

        // Each RuntimeContainerDependency is resolved transiently and takes its value from the
        // DocumentsSolutionContainer through the given selector.
        Bind<RuntimeContainerDependency<IDatabaseDataItems>>().ToContainerValue((DocumentsSolutionContainer container) => container.DatabaseDataItems).InTransientScope();
        Bind<RuntimeContainerDependency<Melrotra.Solutions.SolutionParts.DataItems.Shortcuts.IShortcutDataItems>>().ToContainerValue((DocumentsSolutionContainer container) => container.ShortcutDataItems).InTransientScope();
        Bind<RuntimeContainerDependency<
                Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.
                    IMasterPropertyDatabaseDataItems>>()
            .ToContainerValue((DocumentsSolutionContainer container) => container.MasterPropertyDatabaseDataItems).InTransientScope();

        // ToFactory generates an implementation of the factory interface. The given instance
        // provider controls how the factory method's arguments reach the created DocumentCreator.
        Bind<IDocumentCreatorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider());
        Bind<IDocumentCreator>().To<DocumentCreator>().InTransientScope().RegisterOnGlobalEventBroker().DefinesStatementScope();

        Bind<IDocumentEditorFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider());
        Bind<IDocumentEditor>().To<DocumentEditor>().InTransientScope().RegisterOnGlobalEventBroker().DefinesStatementScope();

        Bind<ITokenGenerator>().To<TokenGenerator>().InTransientScope();
        Bind<IDateTimeProvider>().To<DateTimeProvider>().InTransientScope();

        Bind<ILanguageContext, ILanguageContextHost>().To<LanguageContext>().InStatementScope();

        Bind<SolutionMasterPropertiesLoader>().ToSelf().InTransientScope().RegisterOnGlobalEventBroker();

        Bind<ITranslationDataTableReader>().To<TranslationDataTableReader>().InTransientScope();
        // One Translator instance serves both ITranslator and ITranslatorModifier for the kernel's
        // lifetime. Changes made through ITranslatorModifier are therefore seen by every
        // ITranslator user.
        Bind<ITranslator, ITranslatorModifier>().To<Melrotra.Translations.Translator>().InSingletonScope();

        Bind<IAdoConnection>().To<AdoConnection>().InTransientScope();

        BindWizardServiceModules();
    }

    /// <summary>
    /// Like the creator and editor, the wizard loader is transient, joins the global event broker
    /// and defines a statement scope.
    /// </summary>
    private void BindWizardServiceModules()
    {
        Bind<IWizardLoader>().To<WizardLoader>().InTransientScope().RegisterOnGlobalEventBroker().DefinesStatementScope();
    }
}
