using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

namespace Melrotra.EdcServer.WindowsService.Solutions.Loading
{
    public class SolutionLoadingModule : NinjectModule
    {
        public override void Load()
        {
            // Registered on the broker, so that the solution-loaded events reach the processing report.
            Bind<ServiceSolutionLoader>().ToSelf().InTransientScope().RegisterOnGlobalEventBroker();
        }
    }
}
