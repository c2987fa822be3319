/*
 * Ninject wiring for "<". The operator is bound transiently under the factory method's name, so
 * each GetLessThanOperator call yields a new instance with its own argument list.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.LessThan
{
    public class LessThanOperatorModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<LessThanOperator>().InTransientScope()
                .NamedLikeFactoryMethod((ILessThanEvaluableFactory f) => f.GetLessThanOperator());
            Bind<IBinaryOperatorDescriptor>().To<LessThanOperatorDescriptor>().InTransientScope();
            Bind<ILessThanEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
