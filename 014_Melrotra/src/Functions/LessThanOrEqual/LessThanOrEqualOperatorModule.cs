/*
 * Binds the "<=" operator for both IEvaluable and IFunction, named like GetLessThanOrEqualOperator
 * so the Ninject factory proxy resolves it. Transient scope gives every parsed expression its own
 * operator and arguments.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions.Operators;

namespace Melrotra.Functions.LessThanOrEqual
{
    public class LessThanOrEqualOperatorModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<LessThanOrEqualOperator>().InTransientScope()
                .NamedLikeFactoryMethod((ILessThanOrEqualEvaluableFactory f) => f.GetLessThanOrEqualOperator());
            Bind<IBinaryOperatorDescriptor>().To<LessThanOrEqualOperatorDescriptor>().InTransientScope();
            Bind<ILessThanOrEqualEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
