/*
 * Resolves the updater for a mapping through Ninject. The closed generic interface is built from
 * the mapping's runtime type arguments; for example, a ConditionalMapping<E, I> resolves
 * IConditionalDataEndpointMappingUpdater<E, I>, and the mapping itself is handed to the
 * constructor parameter of matching type.
 */
using Ninject;
using Ninject.Syntax;
using Ninject.Parameters;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class ConditionalDataEndpointMappingUpdaterFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public ConditionalDataEndpointMappingUpdaterFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        /// <summary>
        /// A non-generic mapping type, or one with a different number of type arguments, makes
        /// MakeGenericType throw. The `as` cast returns null if the resolved object lacks the
        /// non-generic interface.
        /// </summary>
        public virtual IConditionalDataEndpointMappingUpdater Get(ConditionalMapping mapping)
        {
            var untypedUpdater = this.resolutionRoot.Get(
                typeof(IConditionalDataEndpointMappingUpdater<,>).MakeGenericType(mapping.GetType().GenericTypeArguments),
                new TypeMatchingConstructorArgument(mapping.GetType(), (context, target) => {
                   return mapping;
                })
            );
            return untypedUpdater as IConditionalDataEndpointMappingUpdater;
        }
    }
}
