/*
 * Groups the document delivery bindings with a logger module, declaring the file system feature
 * and the event broker extension as prerequisites.
 */
using System.Collections.Generic;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.EdcServer.WindowsService.Delivering
{
    public class DocumentDelivererFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            // Delivery depends on the file system feature being loaded as well.
            get { yield return new FileSystemFeature(); }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new DocumentDelivererModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            // Needed because the delivery module registers deliverers and download strategies on
            // the event broker.
            get { yield return new EventBrokerModule(); }
        }
    }
}
