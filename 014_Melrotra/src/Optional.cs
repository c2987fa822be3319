/*
 * Holds either a value or an explicit not-set state, and reading Value in the not-set state throws
 * InvalidOperationException.
 */
using System;

namespace Melrotra
{
    /// <summary>
    /// Because this is a struct, default(Optional&lt;T&gt;) is the same not-set state that
    /// CreateNotSet produces.
    /// </summary>
    public struct Optional<T>
    {
        private readonly T value;

        private readonly bool set;

        private Optional(T value, bool set)
        {
            this.value = value;
            this.set = set;
        }

        public bool Set => this.set;

        public T Value
        {
            get
            {
                if (!this.Set)
                {
                    throw new InvalidOperationException("Value not set");
                }
                return this.value;
            }
        }

        /// <summary>
        /// A null value passed here still counts as set.
        /// </summary>
        public static Optional<T> CreateSet(T value)
        {
            return new Optional<T>(value, true);
        }

        public static Optional<T> CreateNotSet()
        {
            return new Optional<T>(default(T), false);
        }
    }
}
