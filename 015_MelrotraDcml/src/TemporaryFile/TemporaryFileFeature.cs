/*
 * Groups the temporary file bindings and the logger module into one Ninject feature and lists
 * FileSystemFeature as needed. Each read of Modules or NeededFeatures yields new instances.
 */
using System.Collections.Generic;
using Ninject.Modules;
using Melrotra.Logging;
using Ninject.Features;
using Melrotra.IO;

namespace Melrotra.Dcml.TemporaryFile
{
    public class TemporaryFileFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new TemporaryFileModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<Feature> NeededFeatures
        {
            get
            {
                yield return new FileSystemFeature();
            }
        }
    }
}
