/*
 * Binds the custom XML part reader and writer interfaces to transient
 * AsposeDocumentCustomXmlPartAccess, and the storage provider interface to
 * AsposeDocumentStorageProvider.
 */
namespace Melrotra.Documents.DocumentStorage
{
	using global::Ninject.Modules;

	public class AsposeDocumentStorageModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IDocumentCustomXmlPartReader, IDocumentCustomXmlPartWriter>()
				.To<AsposeDocumentCustomXmlPartAccess>()
				.InTransientScope();

			this.Bind<IAsposeDocumentStorageProvider>()
				.To<AsposeDocumentStorageProvider>()
				.InTransientScope();
		}
	}
}
