/*
 * Wraps Ninject named scopes under two fixed names, Document and Solution. One binding defines the
 * scope on its object, and other bindings tie their instances' lifetime to the nearest object that
 * defined that scope.
 */
using Ninject.Extensions.NamedScope;
using Ninject.Syntax;

namespace Melrotra
{
    public static class NinjectScopes
    {
        private const string DocumentScope = "Document";

        private const string SolutionScope = "Solution";

        /// <summary>
        /// The Define methods return void, so they must be the last call in a binding chain.
        /// </summary>
        public static void DefinesDocumentScope<T>(this IBindingOnSyntax<T> syntax)
        {
            syntax.DefinesNamedScope(DocumentScope);
        }

        public static IBindingNamedWithOrOnSyntax<T> InDocumentScope<T>(this IBindingInSyntax<T> syntax)
        {
            return syntax.InNamedScope(DocumentScope);
        }

        public static void DefinesSolutionScope<T>(this IBindingOnSyntax<T> syntax)
        {
            syntax.DefinesNamedScope(SolutionScope);
        }

        public static IBindingNamedWithOrOnSyntax<T> InSolutionScope<T>(this IBindingInSyntax<T> syntax)
        {
            return syntax.InNamedScope(SolutionScope);
        }
    }
}
