/*
 * Ninject bindings for document settings. The factory interface gets a generated factory that uses
 * a TypeMatchingArgumentInheritanceInstanceProvider. DocumentSettingsAccess serves both the loader
 * and the saver interfaces in transient scope.
 */
namespace Melrotra.Documents.DocumentSettings.Accessing
{
	using global::Ninject.Extensions.Factory;
	using global::Ninject.Modules;
	using global::Melrotra.Documents.DocumentStorage;

	public class AsposeDocumentSettingsAccessModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IDocumentSettingsAccessFactory>()
				.ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider())
				.InTransientScope();

			// Transient scope gives each resolution a new DocumentSettingsAccess, so a loader and
			// a saver resolved separately are different objects.
			this.Bind<IDocumentSettingsLoader, IDocumentSettingsSaver>()
				.To<DocumentSettingsAccess>()
				.InTransientScope();
		}
	}
}
