/*
 * Registers the And function with Ninject. The evaluable is bound under the name of
 * GetAndEvaluable, and its factory is generated by ToFactory. The descriptor joins the
 * IVariadicFunctionDescriptor bindings.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Functions.And
{
    public class AndFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // The factory-method name lets GetAndEvaluable pick this binding over other IEvaluable
            // bindings.
            Bind<IEvaluable, IFunction>()
                .To<AndEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IAndEvaluableFactory f) => f.GetAndEvaluable());
            
            Bind<IAndEvaluableFactory>()
                .ToFactory()
                .InTransientScope();

            Bind<IVariadicFunctionDescriptor>()
                .To<AndEvaluableDescriptor>()
                .InTransientScope();
        }
    }
}
