/*
 * Registers InsertBreak and the PageBreak constant with Ninject. Each function class is bound to
 * both IEvaluable and IFunction and is named after its factory method, so the generated factories
 * resolve those bindings. The descriptors expose the function and the constant to the evaluator.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;


namespace Melrotra.Documents.DocumentFunctions.InsertBreak
{
    public class InsertBreakFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<InsertBreakEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IInsertBreakEvaluableFactory f) => f.GetInsertBreakEvaluable());

            Bind<IFunctionDescriptor>().To<InsertBreakEvaluableDescriptor>().InTransientScope();

            Bind<IInsertBreakEvaluableFactory>().ToFactory().InTransientScope();

            Bind<IEvaluable, IFunction>().To<PageBreakConstant>().InTransientScope()
                .NamedLikeFactoryMethod((IPageBreakConstantEvaluableFactory f) => f.GetPageBreakConstant());
            
            Bind<IConstantDescriptor>().To<PageBreakConstantDescriptor>();
            Bind<IPageBreakConstantEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
