using System;

namespace Melrotra.IO
{
    /// <summary>
    /// The outcome of loading a value; the value may be read only when it was loaded.
    /// </summary>
    public class LoadResult<T>
    {
        private readonly T value;

        private LoadResult(bool loaded, T value)
        {
            Loaded = loaded;
            this.value = value;
        }

        public virtual bool Loaded { get; private set; }

        public virtual T Value
        {
            get
            {
                if (!Loaded)
                {
                    throw new InvalidOperationException("Cannot access `Value` when it was not loaded");
                }

                return value;
            }
        }

        public static LoadResult<T> CreateLoaded(T value) => new LoadResult<T>(true, value);

        public static LoadResult<T> CreateNotLoaded() => new LoadResult<T>(false, default(T));
    }
}
