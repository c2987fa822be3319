using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.IO;
using Melrotra.Logging;
using System.Collections.Generic;
using Ninject.Extensions.Factory;

namespace Melrotra.Documents.Templates.Loading
{
    /// <summary>
    ///    A feature that adds all services for functionality get template file for the current statement.
    /// </summary>
    public class TemplateLoaderFeature : Feature
    {
        /// <summary>
        ///    Gets the features that are required for this features.
        /// </summary>
        public override IEnumerable<Feature> NeededFeatures
        {
            // Needed because the loaders here depend on IFileSystem.
            get
            {
                yield return new FileSystemFeature();
            }
        }

        /// <summary>
        ///    Gets the needed extensions for this feature.
        /// </summary>
        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                // Needed because the ITemplateLoader binding registers on the global event broker,
                // which this module provides.
                yield return new EventBrokerModule();
            }
        }

        /// <summary>
        ///    Gets the modules for this feature.
        /// </summary>
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                // The logger module is included because the smart content loaders log through
                // ILogger.
                yield return new TemplateLoaderModule();
                yield return new LoggerModule();
            }
        }
    }
}
