/*
 * Binds ProcessingReportGenerator as a singleton registered on the global event broker, so one
 * instance receives every published processing event.
 */
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

namespace Melrotra.Dcml.Reporting
{
    public class ProcessingReportModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ProcessingReportGenerator>().ToSelf().InSingletonScope().RegisterOnGlobalEventBroker();
        }
    }
}
