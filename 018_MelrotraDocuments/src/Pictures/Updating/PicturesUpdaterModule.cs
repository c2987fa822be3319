/*
 * Binds the picture updating services, all transient: a generated IPicturesUpdaterFactory,
 * PicturesUpdater, PictureReplacer as itself, and PictureDocumentConfigurationReader as the
 * IDocumentConfigurationReader.
 */
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Documents.Pictures.Updating
{
	public class PicturesUpdaterModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IPicturesUpdaterFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
			Bind<IPicturesUpdater>().To<PicturesUpdater>().InTransientScope();
			Bind<PictureReplacer>().ToSelf().InTransientScope();

			Bind<IDocumentConfigurationReader>().To<PictureDocumentConfigurationReader>().InTransientScope();
		}
	}
}
