/*
 * Bundles the loader and logger modules into one Ninject feature. It declares the file-system and
 * path-resolving features as prerequisites, which supply the file access and path resolvers that
 * reading and branding parsing inject.
 */
using System.Collections.Generic;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.Solutions.Loading
{
    public class SolutionLoaderFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new SolutionLoaderModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
                yield return new PathResolvingFeature();
            }
        }
    }
}
