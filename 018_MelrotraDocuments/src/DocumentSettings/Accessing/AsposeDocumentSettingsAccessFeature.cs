/*
 * Ninject feature that loads two modules: the document settings access bindings and the Aspose
 * document storage bindings.
 */
namespace Melrotra.Documents.DocumentSettings.Accessing
{
	using System.Collections.Generic;
	using global::Ninject.Features;
	using global::Ninject.Modules;
	using global::Melrotra.Documents.DocumentStorage;

	public class AsposeDocumentSettingsAccessFeature : Feature
	{
		public override IEnumerable<INinjectModule> Modules
		{
			get
			{
				yield return new AsposeDocumentSettingsAccessModule();
				yield return new AsposeDocumentStorageModule();
			}
		}
	}
}
