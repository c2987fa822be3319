/*
 * Registers the report generator as one shared instance and subscribes it to the global event
 * broker, so its handlers receive processing events.
 */
using Ninject;
using Ninject.Extensions.AppccelerateEventBroker;
using Ninject.Modules;

namespace Melrotra.EdcServer.WindowsService.Orders.Reporting
{
	public class EdcServerProcessingReportModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<EdcServerProcessingReportGenerator>().ToSelf().InSingletonScope().RegisterOnGlobalEventBroker();
		}
	}
}
