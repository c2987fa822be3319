/*
 * Registers the view function with Ninject. ViewEvaluable is bound for IEvaluable and IFunction
 * under the GetViewEvaluable name, alongside its descriptor and its generated factory.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.View
{
    public class ViewFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<ViewEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IViewEvaluableFactory f) => f.GetViewEvaluable());
            Bind<IFunctionDescriptor>().To<ViewEvaluableDescriptor>().InTransientScope();
            Bind<IViewEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
