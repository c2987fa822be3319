/*
 * Binds IDocumentLoaderFactory to a factory generated by the Ninject factory extension, and
 * IDocumentLoader to a transient DocumentLoader registered on the global event broker.
 */
namespace Melrotra.Documents.Loading
{
	using Ninject.Extensions.AppccelerateEventBroker;
	using Ninject.Extensions.Factory;
	using Ninject.Modules;

	public class DocumentLoaderModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IDocumentLoaderFactory>()
				.ToFactory()
				.InTransientScope();

			this.Bind<IDocumentLoader>()
				.To<DocumentLoader>()
				.InTransientScope()

				//Needed to be able to publish events in DocumentLoader
				.RegisterOnGlobalEventBroker();
		}
	}
}
