/*
 * Binds the replacer transiently, and binds its factory interface as a Ninject factory proxy that
 * resolves through TypeMatchingArgumentInheritanceInstanceProvider.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.Replacing
{
    public class TextFunctionReplacerModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ITextFunctionReplacerFactory>().ToFactory(() => new TypeMatchingArgumentInheritanceInstanceProvider()).InTransientScope();

            Bind<ITextFunctionReplacer>().To<TextFunctionReplacer>().InTransientScope();
        }
    }
}
