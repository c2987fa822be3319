/*
 * Registers the evaluable Style function. StyleEvaluable is bound to IFunction under the name of
 * GetStyleEvaluable so the generated factory resolves it, and its descriptor is exposed.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Style
{
    public class StyleFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IFunction>().To<StyleEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IStyleEvaluableFactory f) => f.GetStyleEvaluable());

            Bind<IFunctionDescriptor>().To<StyleEvaluableDescriptor>().InTransientScope();
          
            Bind<IStyleEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
