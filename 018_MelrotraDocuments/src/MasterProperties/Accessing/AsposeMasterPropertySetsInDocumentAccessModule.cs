/*
 * Registers Ninject bindings for master property set access in documents: a generated factory, and
 * one transient MasterPropertySetsInDocumentAccess class that serves both the loader and the saver
 * interface.
 */
using Aspose.Words;
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Documents.MasterProperties.Accessing
{
	public class AsposeMasterPropertySetsInDocumentAccessModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IMasterPropertySetsInDocumentAccessFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();
			Bind<IMasterPropertySetsInDocumentLoader, IMasterPropertySetsInDocumentSaver>().To<MasterPropertySetsInDocumentAccess>().InTransientScope();
		}
	}
}
