/*
 * Registers the SharePoint metadata function with Ninject. It binds the evaluable under IEvaluable
 * and IFunction, a generated factory that creates it through the binding named after its method,
 * and its descriptor, each in transient scope.
 */
namespace Melrotra.Documents.DocumentFunctions.SharePointMetaData
{
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;
    using global::Melrotra.Functions;

    public class SharePointMetadataFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<SharePointMetadataEvaluable>().InTransientScope().NamedLikeFactoryMethod((ISharePointMetadataEvaluableFactory f) => f.GetSharePointMetadataEvaluable());
            Bind<ISharePointMetadataEvaluableFactory>().ToFactory().InTransientScope();
            Bind<IFunctionDescriptor>().To<SharePointMetadataEvaluableDescriptor>().InTransientScope();
        }
    }
}
