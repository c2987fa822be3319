// Stand-in for the Ninject.Extensions.NamedScope library, which no package registry serves: only the members this project calls.
using Ninject.Modules;

namespace Ninject.Extensions.NamedScope
{
    /// <summary>
    /// Kept so that kernels can load it as they load the extension; the named scopes need no bindings,
    /// their work is done by <see cref="NamedScopeExtensionMethods"/>.
    /// </summary>
    public class NamedScopeModule : NinjectModule
    {
        public override void Load()
        {
        }
    }
}
