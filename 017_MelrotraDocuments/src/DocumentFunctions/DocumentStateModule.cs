/*
 * Registers the document-state evaluable and its generated factory with Ninject. A generic module
 * binds any descriptor type derived from DocumentStateEvaluableDescriptor as an
 * IFunctionDescriptor, and those descriptors supply the state to compare against.
 */
namespace Melrotra.Documents.DocumentFunctions
{
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;
    using global::Melrotra.Documents.DataEndpoints.Mappings;
    using global::Melrotra.Functions;

    public class DocumentStateModule : NinjectModule
    {
        public override void Load()
        {
            // DocumentState.New in this expression only identifies the factory method that the
            // binding name is taken from. It is not a fixed argument.
            Bind<IEvaluable, IFunction>().To<DocumentStateEvaluable>().InTransientScope().NamedLikeFactoryMethod((IDocumentStateEvaluableFactory f) => f.GetDocumentStateEvaluable(DocumentState.New));
            Bind<IDocumentStateEvaluableFactory>().ToFactory().InTransientScope();
        }
    }

    /// <summary>
    /// Each closed generic instance of this module registers exactly one descriptor type.
    /// </summary>
    public class DocumentStateEvaluableDescriptorModule<TDescriptor> : NinjectModule
        where TDescriptor : DocumentStateEvaluableDescriptor
    {
        public override void Load()
        {
            Bind<IFunctionDescriptor>().To<TDescriptor>().InTransientScope();
        }
    }
}
