/*
 * Registers the custom XML part function with Ninject. It binds the evaluable under both
 * IEvaluable and IFunction, a generated factory interface, and its descriptor, all in transient
 * scope.
 */
namespace Melrotra.Documents.DocumentFunctions.CustomXmlPart
{
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;
    using global::Melrotra.Functions;

    public class CustomXmlPartFunctionModule : NinjectModule
    {
        public override void Load()
        {
            // NamedLikeFactoryMethod names this binding after GetCustomXmlPartEvaluable, so the
            // generated factory resolves this binding among the other IEvaluable bindings.
            Bind<IEvaluable, IFunction>().To<CustomXmlPartEvaluable>().InTransientScope().NamedLikeFactoryMethod((ICustomXmlPartEvaluableFactory f) => f.GetCustomXmlPartEvaluable());
            Bind<ICustomXmlPartEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<CustomXmlPartEvaluableDescriptor>().InTransientScope();
        }
    }
}
