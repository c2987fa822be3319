// Stand-in for the Ninject.Extensions.NamedScope library, which no package registry serves: only the members this project calls.
using Ninject.Activation;

namespace Ninject.Extensions.NamedScope
{
    /// <summary>Thrown when an object bound in a named scope is resolved outside any such scope.</summary>
    public class UnknownScopeException : ActivationException
    {
        public UnknownScopeException(string scopeName, IContext context)
            : base("Named scope `" + scopeName + "` not found: no binding on the request path of " + context.Request.Service.FullName + " defines it.")
        {
            this.ScopeName = scopeName;
        }

        public string ScopeName { get; }
    }
}
