/*
 * Registers the date function with Ninject. DateEvaluable is bound under the GetDateValueEvaluable
 * factory-method name, a factory implementation is generated, and the descriptor is added, all in
 * transient scope.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Date
{
    public class DateFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<DateEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod((IDateEvaluableFactory f) => f.GetDateValueEvaluable());
            Bind<IDateEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<DateEvaluableDescriptor>().InTransientScope();
        }
    }
}
