/*
 * Defers getting a value to a resolver delegate, which runs on every read of Value, including each
 * implicit conversion to TData, because nothing is cached.
 */
using System;

namespace Melrotra
{
    public class RuntimeContainerDependency<TData>
    {
        private readonly Func<TData> resolver;

        public RuntimeContainerDependency(Func<TData> resolver)
        {
            this.resolver = resolver;
        }

        public virtual TData Value => resolver();

        /// <summary>
        /// Converting a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator TData(RuntimeContainerDependency<TData> container)
        {
            return container.Value;
        }
    }
}
