/*
 * Builds a Ninject kernel with automatic extension loading turned off, so the factory, named-scope
 * and context-preservation modules are loaded explicitly in the constructor.
 */
using Ninject;
using Ninject.Extensions.ContextPreservation;
using Ninject.Extensions.Factory;
using Ninject.Extensions.NamedScope;
using Ninject.Modules;

namespace Melrotra
{
    public class MelrotraKernel : StandardKernel
    {
        public MelrotraKernel()
            : base(new NinjectSettings { LoadExtensions = false })
        {
            this.Load(new FuncModule());
            this.Load(new NamedScopeModule());
            this.Load(new ContextPreservationModule());
        }
    }
}
