/*
 * Adds conditions to Ninject bindings so that a binding applies only when some request further up
 * the resolution chain asked for the given service type.
 */
using System;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace Melrotra
{
    public static class FeatureBindingExtensionMethods
    {
        public static IBindingInNamedWithOrOnSyntax<T> WhenInFeatureRequest<T>(this IBindingWhenInNamedWithOrOnSyntax<T> syntax, Type feature)
        {
            // Both helpers run the same ancestor test and differ only in the name of the type
            // argument.
            return syntax.WhenAnyAncestorMatches(x => x.Request.Service == feature);
        }

        public static IBindingInNamedWithOrOnSyntax<T> WhenRequestedByFeatureFactory<T>(this IBindingWhenInNamedWithOrOnSyntax<T> syntax, Type featureFactory)
        {
            return syntax.WhenAnyAncestorMatches(x => x.Request.Service == featureFactory);
        }
    }
}
