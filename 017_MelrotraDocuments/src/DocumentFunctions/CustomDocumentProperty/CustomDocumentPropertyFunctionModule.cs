/*
 * Registers the custom document property function with Ninject. The evaluable is bound for
 * IEvaluable and IFunction, the factory interface gets a generated implementation, and the
 * descriptor is added as an IFunctionDescriptor.
 */
using System.Linq.Expressions;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Ninject.Parameters;
using Melrotra.Functions;
using Melrotra.Functions.Evaluating;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentFunctions.CustomDocumentProperty
{
    public class CustomDocumentPropertyFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // The name taken from GetCustomDocumentPropertyEvaluable lets that factory call pick
            // this class among the other IEvaluable bindings.
            Bind<IEvaluable, IFunction>().To<CustomDocumentPropertyEvaluable>().InTransientScope()
                .NamedLikeFactoryMethod(
                    (ICustomDocumentPropertyEvaluableFactory f) => f.GetCustomDocumentPropertyEvaluable());
            Bind<IFunctionDescriptor>().To<CustomDocumentPropertyEvaluableDescriptor>().InTransientScope();
            Bind<ICustomDocumentPropertyEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
