/*
 * Declares the Ninject feature for SmartContent loading. It pulls in the file-system feature and
 * the event broker extension, and contributes the loader module and a logger module. The
 * file-system feature matches the FileSystem that SmartContentFileLoader takes in its constructor.
 */
namespace Melrotra.Documents.SmartContents.Loading
{
    using global::Ninject.Extensions.AppccelerateEventBroker;
    using global::Ninject.Features;
    using global::Ninject.Modules;
    using Melrotra.IO;
    using Melrotra.Logging;
    using System.Collections.Generic;

    public class SmartContentLoaderFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get { yield return new FileSystemFeature(); }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get { yield return new EventBrokerModule(); }
        }

        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new SmartContentLoaderModule();
                yield return new LoggerModule();
            }
        }
    }
}
