/*
 * Registers the today function with Ninject. TodayEvaluable is bound under the
 * GetTodayValueEvaluable factory-method name, the factory interface gets a generated
 * implementation, and the descriptor is added, each in transient scope.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Today
{
    public class TodayFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<TodayEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((ITodayEvaluableFactory f) => f.GetTodayValueEvaluable());
            Bind<ITodayEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<TodayEvaluableDescriptor>().InTransientScope();
        }
    }
}
