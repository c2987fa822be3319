/*
 * Registers AdoData with Ninject, with all bindings transient. The descriptor is bound as a data
 * function descriptor, and the factory interface gets a generated implementation. The evaluable is
 * named after that factory method so the factory resolves it.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    public class AdoDataFunctionModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<IDataFunctionDescriptor>().To<AdoDataEvaluableDescriptor>()
                .InTransientScope();

            this.Bind<IAdoDataEvaluableFactory>().ToFactory()
                .InTransientScope();

            // The named binding must match the factory method name.
            this.Bind<IEvaluable, IFunction>().To<AdoDataEvaluable>()
                .InTransientScope()
                .NamedLikeFactoryMethod((IAdoDataEvaluableFactory f) => f.GetAdoDataEvaluable());
        }
    }
}
