/*
 * Registers the evaluable InsertContent function. The class is bound to IFunction under its
 * factory method's name so the generated factory resolves it, and its descriptor is exposed to the
 * evaluator.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
    public class InsertContentFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IFunction>().To<InsertContentEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IInsertContentEvaluableFactory f) => f.GetInsertContentEvaluable());

            Bind<IFunctionDescriptor>().To<InsertContentEvaluableDescriptor>().InTransientScope();

            Bind<IInsertContentEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
