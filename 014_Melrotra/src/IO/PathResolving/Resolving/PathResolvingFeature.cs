/*
 * Groups the Ninject modules of the path-resolving feature: its own PathResolvingModule and
 * LoggerModule, so loading the feature loads both.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Logging;

namespace Melrotra.IO.PathResolving.Resolving
{
    public class PathResolvingFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new PathResolvingModule();
                yield return new LoggerModule();
            }
        }
    }
}
