/*
 * Ninject feature for document loading. It needs the file system feature, loads the loader
 * bindings and the logger module, and requires the Appccelerate event broker extension for the
 * broker registration made in DocumentLoaderModule.
 */
namespace Melrotra.Documents.Loading
{
	using System.Collections.Generic;
	using Ninject.Extensions.AppccelerateEventBroker;
	using Ninject.Features;
	using Ninject.Modules;
	using global::Melrotra.IO;
	using global::Melrotra.Logging;

	public class DocumentLoaderFeature : Feature
	{
		public override IEnumerable<Feature> NeededFeatures
		{
			get
			{
				yield return new FileSystemFeature();
			}
		}

		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new DocumentLoaderModule();
				yield return new LoggerModule();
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
