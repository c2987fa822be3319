/*
 * Registers the Ninject bindings: the replacer factory interface becomes a generated factory that
 * uses a TypeMatchingArgumentInheritanceInstanceProvider.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Documents.ContentDocumentFunctions.Replacing
{
	public class ContentDocumentFunctionReplacerModule : NinjectModule
	{
		public override void Load()
		{
            Bind<IContentDocumentFunctionReplacerFactory>()
                .ToFactory( () => new TypeMatchingArgumentInheritanceInstanceProvider() )
                .InTransientScope();

			// In transient scope, every request for IContentDocumentFunctionReplacer builds a new
			// ContentDocumentFunctionReplacer.
			Bind<IContentDocumentFunctionReplacer>()
                .To<ContentDocumentFunctionReplacer>()
				.InTransientScope();
		}
	}
}
