/*
 * Ninject wiring: MasterPropertyEvaluable is bound transiently under the
 * GetMasterPropertyValueEvaluable factory method name, the factory interface becomes a generated
 * proxy, and the descriptor is bound as an IFunctionDescriptor.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;

namespace Melrotra.Functions.MasterProperty
{
    public class MasterPropertyFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<MasterPropertyEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IMasterPropertyEvaluableFactory f) => f.GetMasterPropertyValueEvaluable());
            Bind<IMasterPropertyEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<MasterPropertyEvaluableDescriptor>().InTransientScope();
        }
    }
}
