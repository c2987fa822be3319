// Stand-in for the Ninject.Extensions.NamedScope library, which no package registry serves: only the members this project calls.
using System;
using System.Runtime.CompilerServices;
using Ninject.Activation;
using Ninject.Infrastructure.Disposal;
using Ninject.Parameters;
using Ninject.Planning.Targets;

namespace Ninject.Extensions.NamedScope
{
    /// <summary>
    /// Sits in the parameters of a binding that defines a named scope (child requests do not inherit it)
    /// and keeps one <see cref="NamedScope"/> for each context of that binding, as long as that context lives:
    /// objects resolved later in the scope, e.g. through factories, find it while the defining instance
    /// works, and deactivating the instance disposes it.
    /// </summary>
    internal sealed class NamedScopeParameter : IParameter
    {
        private readonly ConditionalWeakTable<IContext, ScopeHolder> scopesOfContexts = new ConditionalWeakTable<IContext, ScopeHolder>();
        private readonly ConditionalWeakTable<object, NamedScope> scopesOfInstances = new ConditionalWeakTable<object, NamedScope>();

        public NamedScopeParameter(string scopeName)
        {
            this.Name = scopeName ?? throw new ArgumentNullException(nameof(scopeName));
        }

        public string Name { get; }

        public bool ShouldInherit => false;

        public object GetValue(IContext context, ITarget target) => this.GetScope(context);

        public bool Equals(IParameter other) => ReferenceEquals(this, other);

        public NamedScope GetScope(IContext definingContext) => this.scopesOfContexts.GetOrCreateValue(definingContext).Get(this.Name);

        public void Activated(IContext context, object instance)
        {
            var scope = this.GetScope(context);
            lock (this.scopesOfInstances)
            {
                this.scopesOfInstances.Remove(instance);
                this.scopesOfInstances.Add(instance, scope);
            }
        }

        public void Deactivated(object instance)
        {
            if (this.scopesOfInstances.TryGetValue(instance, out var scope) && this.scopesOfInstances.Remove(instance))
            {
                scope.Dispose();
            }
        }

        private sealed class ScopeHolder
        {
            private NamedScope scope;

            public NamedScope Get(string name)
            {
                lock (this)
                {
                    return this.scope ?? (this.scope = new NamedScope(name));
                }
            }
        }
    }

    /// <summary>The scope object of one named scope; disposing it makes Ninject release the objects in it.</summary>
    internal sealed class NamedScope : DisposableObject
    {
        public NamedScope(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public override string ToString() => "NamedScope " + this.Name;
    }
}
