/*
 * Holds the outcome of path resolution: a flag plus either the resolved absolute path or the input
 * that failed. The value can be read as a path only when resolved.
 */
using Appccelerate.IO;

namespace Melrotra.IO.PathResolving
{
    public class ResolvePathResult
    {
        private readonly string path;

        private ResolvePathResult(bool resolved, string path)
        {
            Resolved = resolved;
            this.path = path;
        }

        public virtual bool Resolved { get; private set; }

        public virtual AbsolutePath ResolvedPath
        {
            get
            {
                // Reading an unresolved result throws with the stored failed path, for example
                // "Path `%x%\a` cannot be resolved."
                if (!Resolved)
                {
                    throw new UnresolvablePathException(FormatPathCannotBeResolvedExceptionMessage(path));
                }

                return path;
            }
        }

        public static ResolvePathResult CreateResolvedPathResult(AbsolutePath resolvedPath)
        {
            return new ResolvePathResult(resolved: true, path: resolvedPath);
        }

        /// <summary>
        /// The constructor is private, so these two factories are the only way to build a result,
        /// and the flag always matches the kind of path stored.
        /// </summary>
        public static ResolvePathResult CreateUnresolvedPathResult(string unresolvablePath)
        {
            return new ResolvePathResult(resolved: false, path: unresolvablePath);
        }

        public static string FormatPathCannotBeResolvedExceptionMessage(string unresolvablePath)
        {
            return $"Path `{unresolvablePath}` cannot be resolved.";
        }
    }
}
