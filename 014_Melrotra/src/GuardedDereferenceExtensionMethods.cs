/*
 * Runs an expression against an object only when that object is not null. When it is null, the
 * helpers throw a GuardedDereferenceException built from the expression instead of returning
 * anything.
 */
using System;
using System.Linq.Expressions;

namespace Melrotra
{
    public static class GuardedDereferenceExtensionMethods
    {
        public static void GuardedDereference<T>(this T container, Expression<Action<T>> expressionToExecute) where T : class
        {
            if (container != null)
            {
                // Compile() is far the most costly method because it compiles the access path at every call
                expressionToExecute.Compile()(container);
            }
            else
            {
                // The expression is handed to the exception without being run, so nothing in it is
                // evaluated when the container is null.
                throw new GuardedDereferenceException<T>(expressionToExecute);
            }
        }

        /// <summary>
        /// Uses the same null test as the overload above, but returns the expression's result, and
        /// both type arguments must be reference types.
        /// </summary>
        public static TResult GuardedDereference<T, TResult>(this T container, Expression<Func<T, TResult>> expressionToExecute) where T : class where TResult : class
        {
            if (container != null)
            {
                return expressionToExecute.Compile()(container);
            }

            throw new GuardedDereferenceException<T, TResult>(expressionToExecute);
        }
    }
}
