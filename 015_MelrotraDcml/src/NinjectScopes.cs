/*
 * Wraps Ninject named scopes under one fixed name. A binding marked InStatementScope gets one
 * shared instance within the object graph rooted at the binding that calls DefinesStatementScope.
 */
using Ninject.Extensions.NamedScope;
using Ninject.Syntax;

namespace Melrotra.Dcml
{
    public static class NinjectScopes
    {
        private const string StatementScope = "Statement";

        public static void DefinesStatementScope<T>(this IBindingOnSyntax<T> syntax)
        { 
            NamedScopeExtensionMethods.DefinesNamedScope(syntax, StatementScope);
        }

        public static void InStatementScope<T>(this IBindingInSyntax<T> syntax)
        {
            NamedScopeExtensionMethods.InNamedScope(syntax, StatementScope);
        }
    }
}
