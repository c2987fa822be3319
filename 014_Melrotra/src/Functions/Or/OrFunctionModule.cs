/*
 * Binds OrEvaluable transiently for IEvaluable and IFunction under the GetOrEvaluable name, turns
 * IOrEvaluableFactory into a Ninject factory proxy, and registers the descriptor as a variadic
 * function descriptor.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.Or
{
    public class OrFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<OrEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IOrEvaluableFactory f) => f.GetOrEvaluable());
            Bind<IOrEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IVariadicFunctionDescriptor>().To<OrEvaluableDescriptor>().InTransientScope();
        }
    }
}
