/*
 * Resolves a path in two steps: PathShortcutReplacer expands the shortcuts, then PathNormalizer
 * collapses duplicate backslashes in the absolute result.
 */
using Appccelerate.IO;

namespace Melrotra.IO.PathResolving.Resolving
{
    public class PathResolver : IPathResolver
    {
        private readonly PathShortcutReplacer pathShortcutReplacer;
        private readonly PathNormalizer pathNormalizer;

        public PathResolver(
            PathShortcutReplacer pathShortcutReplacer,
            PathNormalizer pathNormalizer)
        {
            this.pathShortcutReplacer = pathShortcutReplacer;
            this.pathNormalizer = pathNormalizer;
        }

        public ResolvePathResult Resolve(string pathWithShortcuts)
        {
            var replaceResult = pathShortcutReplacer.Replace(pathWithShortcuts);
            if (!replaceResult.Resolved)
            {
                // Reports the caller's original input rather than the partly expanded path, so the
                // exception message from ResolvedPath shows what was passed in.
                return ResolvePathResult.CreateUnresolvedPathResult(pathWithShortcuts);
            }

            var normalizedPath = pathNormalizer.Normalize(replaceResult.ResolvedPath);
            return ResolvePathResult.CreateResolvedPathResult(normalizedPath);
        }
    }
}
