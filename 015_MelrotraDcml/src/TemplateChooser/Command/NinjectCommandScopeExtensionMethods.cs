/*
 * Ninject binding helpers for a named scope called Command. DefinesCommandScope makes each object
 * created by that binding open a new scope, and InCommandScope shares one instance of a binding
 * among everything resolved inside that scope.
 */
namespace Melrotra.Dcml.TemplateChooser.Command
{
    using Ninject.Extensions.NamedScope;
    using Ninject.Syntax;

    public static class NinjectCommandScopeExtensionMethods
    {
        private const string CommandScope = "Command";

        public static void DefinesCommandScope<T>(this IBindingWithOrOnSyntax<T> syntax)
        {
            syntax.DefinesNamedScope(CommandScope);
        }

        public static void DefinesCommandScope<T>(this IBindingNamedWithOrOnSyntax<T> syntax)
        {
            syntax.DefinesNamedScope(CommandScope);
        }

        public static IBindingNamedWithOrOnSyntax<T> InCommandScope<T>(this IBindingInSyntax<T> syntax)
        {
            return syntax.InNamedScope(CommandScope);
        }
    }
}
