/*
 * Registers the translation function with Ninject. It binds the evaluable under IEvaluable and
 * IFunction and names that binding after GetTranslateEvaluable, so the generated factory resolves
 * it. It also binds its descriptor, all in transient scope.
 */
namespace Melrotra.Documents.DocumentFunctions.Translation
{
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;
    using global::Melrotra.Functions;
    using global::Melrotra.Functions.Translation;

    public class TranslationFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<TranslationEvaluable>().InTransientScope().NamedLikeFactoryMethod((ITranslationEvaluableFactory f) => f.GetTranslateEvaluable());
            Bind<IFunctionDescriptor>().To<TranslationEvaluableDescriptor>().InTransientScope();
            Bind<ITranslationEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
