/*
 * Registers the OnOutput function with Ninject. OnOutputEvaluable is bound for IEvaluable and
 * IFunction under the GetOnOutputEvaluable name so the generated factory resolves it. The
 * descriptor is added as an IFunctionDescriptor.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.OnOutput
{
    public class OnOutputFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<OnOutputEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod(
                    (IOnOutputStateEvaluableFactory f) => f.GetOnOutputEvaluable());
            Bind<IFunctionDescriptor>().To<OnOutputEvaluableDescriptor>().InTransientScope();
            Bind<IOnOutputStateEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
