/*
 * Ninject feature for the solution properties loader: it requires FileSystemFeature and adds the
 * loader module plus LoggerModule for the ILogger and NLog Logger bindings.
 */
using Ninject.Features;
using Ninject.Modules;
using Melrotra.IO;
using Melrotra.Logging;
using System.Collections.Generic;

namespace Melrotra.SolutionProperties
{
    public class SolutionPropertiesLoaderFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
            }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new SolutionPropertiesLoaderModule();
                yield return new LoggerModule();
            }
        }
    }
}
