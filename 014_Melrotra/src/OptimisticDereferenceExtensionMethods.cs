/*
 * Applies a function to an object that is not null and returns null for a null object, rather than
 * throwing as GuardedDereference does.
 */
using System;

namespace Melrotra
{
    public static class OptimisticDereferenceExtensionMethods
    {
        public static TResult OptimisticDereference<T, TResult>(this T container, Func<T, TResult> dereference) where T : class where TResult : class
        {
            if (container == null)
            {
                return default(TResult);
            }

            return dereference(container);
        }
    }
}
