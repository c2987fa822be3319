/*
 * Builds a Ninject kernel for the tests, set up as the server's kernel as far as this library
 * needs it, and hands out fresh output folders. Create loads one private feature into a new
 * MelrotraKernel. That feature names the event broker extension, the deliverer, parser,
 * preprocessor, temporary file, report saver and properties loader features, and two modules of
 * its own bindings. NewFolder gives each caller a folder no other call shares.
 */
namespace Melrotra.Dcml.Tests
{
    using System.IO;
    using Melrotra.Configuration;
    using Melrotra.Dcml.Delivering.Download;
    using Melrotra.Dcml.InstructionPreprocessing;
    using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
    using Melrotra.Dcml.Parsing;
    using Melrotra.Dcml.Reporting;
    using Melrotra.Dcml.TemplateChooser;
    using Melrotra.Dcml.TemporaryFile;
    using Melrotra.Dcml.TemporaryFile.Saving;
    using Melrotra.EdcServer.WindowsService.Delivering;
    using Melrotra.IO.PathResolving;
    using Melrotra.SolutionProperties;
    using Melrotra.UserProperties.Loading;
    using Ninject;
    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Extensions.Factory;
    using Ninject.Features;
    using Ninject.Modules;

    /// <summary>
    /// The kernel of the document server (008) as far as it concerns this library: its features,
    /// its deliverer feature, and its own bindings copied from EdcServerWindowsServiceModule.
    /// </summary>
    internal static class TestKernel
    {
        public static IKernel Create()
        {
            // The FeatureModuleLoader is given this kernel, so whatever Load brings in from
            // ServerFeature is registered on it.
            var kernel = new MelrotraKernel();
            var loader = new FeatureModuleLoader(kernel);
            loader.Load(new ServerFeature());
            return kernel;
        }

        /// <summary>A new empty folder for what a test writes.</summary>
        public static string NewFolder()
        {
            // All test folders sit under one shared parent in the temp folder, and a random name
            // keeps calls apart. CreateDirectory also creates that parent if it is missing.
            var folder = Path.Combine(Path.GetTempPath(), "Melrotra.Dcml.Tests", Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private class ServerFeature : Feature
        {
            public override System.Collections.Generic.IEnumerable<INinjectModule> NeededExtensions
            {
                // The event broker module is asked for as an extension, not as a feature.
                get { yield return new EventBrokerModule(); }
            }

            public override System.Collections.Generic.IEnumerable<Feature> NeededFeatures
            {
                get
                {
                    // Each of these features is requested as a dependency of ServerFeature, so
                    // loading ServerFeature alone is enough.
                    yield return new DocumentDelivererFeature();
                    yield return new StatementParserFeature();
                    yield return new InstructionPreprocessorFeature();
                    yield return new TemporaryFileFeature();
                    yield return new ProcessingReportSaverFeature();
                    yield return new UserPropertiesLoaderFeature();
                    yield return new SolutionPropertiesLoaderFeature();
                }
            }

            public override System.Collections.Generic.IEnumerable<INinjectModule> Modules
            {
                get
                {
                    // ServerModule holds the server's own bindings, and EnvironmentFolderModule
                    // supplies the environment folder that path resolving needs.
                    yield return new ServerModule();
                    yield return new EnvironmentFolderModule();
                }
            }
        }

        private class ServerModule : NinjectModule
        {
            public override void Load()
            {
                // Transient scope gives a new instance on each resolve, so no reader, clock,
                // generator or connection is shared between requests.
                Bind<IApplicationConfigurationReader>().To<ApplicationConfigurationReader>().InTransientScope();
                Bind<IDateTimeProvider>().To<DateTimeProvider>().InTransientScope();
                Bind<ITokenGenerator>().To<EdcServer.WindowsService.TokenGenerator>().InTransientScope();
                Bind<IAdoConnection>().To<AdoConnection>().InTransientScope();

                // The server parses with isCallFromEDCServer set, so the chooser is never shown.
                Bind<ITemplateChooserFactory>().ToFactory();
            }
        }
    }
}
