/*
 * Groups the Ninject modules for user properties loading and for logging, and declares the file
 * system feature as a prerequisite.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.UserProperties.Loading
{
    public class UserPropertiesLoaderFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                // Each enumeration of these properties yields new instances.
                yield return new FileSystemFeature();
            }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new UserPropertiesLoaderModule();
                yield return new LoggerModule();
            }
        }
    }
}
