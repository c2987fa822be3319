/*
 * Groups the Ninject modules that make up the data function replacer: its own bindings, logging
 * and the ADO data functions. It also declares the event broker module as an extension the feature
 * needs.
 */
using System.Collections.Generic;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing
{
    public class DataFunctionReplacerFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new DataFunctionReplacerModule();
                yield return new LoggerModule();

                yield return new AdoDataFunctionModule();
            }
        }

        public override IEnumerable<INinjectModule> NeededExtensions
        {
            get
            {
                yield return new EventBrokerModule();
            }
        }
    }
}
