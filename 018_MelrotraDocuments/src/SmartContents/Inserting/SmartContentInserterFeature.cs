/*
 * Declares the dependency-injection feature for smart content inserting. It requires the file
 * system feature and loads the inserter module and the logger module. It also needs the event
 * broker extension that the module's global event broker registration uses.
 */
using System.Collections.Generic;
using Appccelerate.EventBroker;
using Appccelerate.IO;
using Ninject.Extensions.Factory;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.Documents.SmartContents.Inserting
{
    public class SmartContentInserterFeature : Feature
    {
        public override IEnumerable<Feature> NeededFeatures
        {
            get { yield return new FileSystemFeature(); }
        }
        
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new SmartContentInserterModule();
                yield return new LoggerModule();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get { yield return new EventBrokerModule(); }
        }
    }
}
