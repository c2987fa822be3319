/*
 * Collapses repeated backslashes inside a path while keeping the leading run of backslashes, such
 * as a UNC prefix, intact.
 */
namespace Melrotra.IO.PathResolving
{
    public class PathNormalizer
    {
        public virtual string Normalize(string path)
        {
            var normalizedPath = path.TrimStart('\\');
            var prefix = path.Substring(0, path.Length - normalizedPath.Length);

            // Replace does not overlap matches, so "a\\\b" becomes "a\\b" on one pass and "a\b" on
            // the next; the loop runs until no pair remains.
            while (HasRedundantBackslashes(normalizedPath))
            {
                normalizedPath = normalizedPath.Replace(@"\\", @"\");
            }

            return prefix + normalizedPath;
        }

        private static bool HasRedundantBackslashes(string path)
        {
            const string DoubleBackslash = @"\\";
            return path.Contains(DoubleBackslash);
        }
    }
}
