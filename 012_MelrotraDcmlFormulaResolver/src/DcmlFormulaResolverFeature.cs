/*
 * Declares, for the Ninject feature system, what the formula resolver application needs: the
 * features it depends on, the Ninject modules it contributes and the kernel extensions it
 * requires.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using System.Collections.Generic;

    using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing;
    using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing;
    using Melrotra.IO;
    using Melrotra.IO.PathResolving;
    using Melrotra.IO.PathResolving.Resolving;
    using Melrotra.Logging;
    using Melrotra.Solutions.Loading;

    using Ninject.Extensions.AppccelerateEventBroker;
    using Ninject.Extensions.EntryAssemblyVersionInformation;
    using Ninject.Features;
    using Ninject.Modules;

    public class DcmlFormulaResolverFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
                yield return new InstructionFunctionReplacerFeature();
                yield return new DataFunctionReplacerFeature();
                yield return new SolutionLoaderFeature();
                yield return new PathResolvingFeature();
            }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new LoggerModule();
                // This module holds the application's own bindings for the shell, the panels, the
                // message model and the resolver.
                yield return new DcmlFormulaResolverModule();
                yield return new EnvironmentFolderModule();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                // The event broker extension serves MessageModel's registration on the global
                // event broker and its topic subscription.
                yield return new EventBrokerModule();
                yield return new EntryAssemblyVersionModule();
            }
        }
    }
}
