// Stand-in for the Ninject.Extensions.Interception library, which no package registry serves: only the members this project calls.
using System.Reflection;
using Ninject.Modules;

namespace Ninject.Extensions.Interception
{
    /// <summary>Wraps calls to an intercepted object.</summary>
    public interface IInterceptor
    {
        void Intercept(IInvocation invocation);
    }

    /// <summary>One intercepted call.</summary>
    public interface IInvocation
    {
        IProxyRequest Request { get; }

        object ReturnValue { get; set; }

        /// <summary>Goes on with the call (to the next interceptor or the target) and sets <see cref="ReturnValue"/>.</summary>
        void Proceed();
    }

    /// <summary>The method called and the arguments it was called with.</summary>
    public interface IProxyRequest
    {
        MethodInfo Method { get; }

        object[] Arguments { get; }
    }

    /// <summary>
    /// Loaded by kernels that would use interception; nothing in this project binds an interceptor,
    /// so no proxy is made and the module binds nothing.
    /// </summary>
    public class LinFuModule : NinjectModule
    {
        public override void Load()
        {
        }
    }
}
