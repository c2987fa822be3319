/*
 * Defers getting a value until Resolve is called and invokes the stored function anew on each
 * call, so parsers read other parts inside Parse rather than at construction.
 */
using System;

namespace Melrotra.Solutions.SolutionParts
{
    public class SolutionContainerDependency<T>
    {
        private readonly Func<T> resolver;

        public SolutionContainerDependency(Func<T> resolver)
        {
            this.resolver = resolver;
        }

        public virtual T Resolve()
        {
            return this.resolver.Invoke();
        }
    }
}
