using System;
using System.Linq.Expressions;

namespace Melrotra
{
    /// <summary>
    /// Thrown when an expression is to be run on a container that is null.
    /// </summary>
    public class GuardedDereferenceException<T> : Exception
    {
        public GuardedDereferenceException(Expression<Action<T>> expression)
            : base($"Cannot execute `{expression}` because the `{typeof(T).Name}` it is executed on is null.")
        {
        }
    }

    /// <summary>
    /// Thrown when a value is to be read from a container that is null.
    /// </summary>
    public class GuardedDereferenceException<T, TResult> : Exception
    {
        public GuardedDereferenceException(Expression<Func<T, TResult>> expression)
            : base($"Cannot evaluate `{expression}` because the `{typeof(T).Name}` it is evaluated on is null.")
        {
        }
    }
}
