// Stand-in for the Ninject.Extensions.NamedScope library, which no package registry serves: only the members this project calls.
using System.Linq;
using Ninject.Activation;
using Ninject.Syntax;

namespace Ninject.Extensions.NamedScope
{
    public static class NamedScopeExtensionMethods
    {
        /// <summary>
        /// Each instance this binding creates opens a scope named <paramref name="scopeName"/> for the
        /// objects resolved below it (also later, through factories that preserve the context). The scope
        /// ends, and releases the objects in it, when the instance is deactivated or collected.
        /// </summary>
        public static IBindingOnSyntax<T> DefinesNamedScope<T>(this IBindingOnSyntax<T> syntax, string scopeName)
        {
            var parameter = new NamedScopeParameter(scopeName);
            syntax.BindingConfiguration.Parameters.Add(parameter);
            return syntax
                .OnActivation((context, instance) => parameter.Activated(context, instance))
                .OnDeactivation((context, instance) => parameter.Deactivated(instance));
        }

        /// <summary>
        /// One instance per scope named <paramref name="scopeName"/>: the one opened by the nearest
        /// request ancestor whose binding defines it.
        /// </summary>
        /// <exception cref="UnknownScopeException">No ancestor defines that scope (thrown on resolution).</exception>
        public static IBindingNamedWithOrOnSyntax<T> InNamedScope<T>(this IBindingInSyntax<T> syntax, string scopeName)
        {
            return syntax.InScope(context => FindScope(context, scopeName));
        }

        private static object FindScope(IContext context, string scopeName)
        {
            for (var ancestor = context.Request.ParentContext; ancestor != null; ancestor = ancestor.Request.ParentContext)
            {
                var definition = ancestor.Binding.Parameters.OfType<NamedScopeParameter>().FirstOrDefault(p => p.Name == scopeName);
                if (definition != null)
                {
                    return definition.GetScope(ancestor);
                }
            }

            throw new UnknownScopeException(scopeName, context);
        }
    }
}
