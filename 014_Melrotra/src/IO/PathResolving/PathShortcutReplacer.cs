/*
 * Expands every %name% shortcut in a path. Each pass takes the first shortcut the
 * PathShortcutFinder reports and asks the injected resolvers for its value, in their given order.
 * The pass replaces every occurrence of that shortcut and the path is scanned again, so a value
 * that itself contains % is expanded on a later pass. The loop stops when no % remains or when one
 * shortcut cannot be resolved. Only a fully expanded path that is also absolute counts as
 * resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Appccelerate.IO;
using Melrotra.Logging;

namespace Melrotra.IO.PathResolving
{
    public class PathShortcutReplacer
    {
        public const string ShortcutCharacter = "%";

        private readonly IReadOnlyCollection<IPathShortcutResolver> pathShortcutResolvers;
        private readonly PathShortcutFinder pathShortcutFinder;

        private readonly ILogger logger;

        public PathShortcutReplacer(
            IEnumerable<IPathShortcutResolver> pathShortcutResolvers,
            PathShortcutFinder pathShortcutFinder,
            ILogger logger)
        {
            // Copied once into a list, so the order is fixed and the source sequence is not
            // enumerated again for every shortcut.
            this.pathShortcutResolvers = pathShortcutResolvers.ToList();
            this.pathShortcutFinder = pathShortcutFinder;
            this.logger = logger;
        }

        public virtual ResolvePathResult Replace(ShortcutPath pathWithShortcuts)
        {
            var resolveResult = TryResolvingPath(pathWithShortcuts);
            // When a shortcut failed, the unresolved result carries null; when every shortcut was
            // replaced but the path is relative, it carries the expanded path.
            return resolveResult.IsResolvedAbsolutePath
                       ? ResolvePathResult.CreateResolvedPathResult(resolveResult.ResolvedPath)
                       : ResolvePathResult.CreateUnresolvedPathResult(resolveResult.PartiallyResolvedShortcutPath);
        }

        private PartialResolvedShortcutResult TryResolvingPath(ShortcutPath pathWithShortcuts)
        {
            var partialResult = PartialResolvedShortcutResult.CreatePartiallyResolvedShortcutResult(pathWithShortcuts);
            // The seed result is marked resolved, so a path without % skips the loop and goes
            // straight to the absolute-path check.
            while (IsPartiallyResolvedPathContainingShortcuts(partialResult))
            {
                partialResult = ResolveFirstShortcut(partialResult.PartiallyResolvedShortcutPath);
            }

            return partialResult;
        }

        private PartialResolvedShortcutResult ResolveFirstShortcut(string pathWithShortcuts)
        {
            // An unpaired % makes this throw IncompleteShortcutException, which propagates out of
            // Replace.
            var shortcut = pathShortcutFinder.GetFirstShortcut(pathWithShortcuts);
            foreach (var pathShortcutResolver in pathShortcutResolvers)
            {
                var resolveResult = pathShortcutResolver.ResolveShortcut(shortcut);
                if (resolveResult.Resolved)
                {
                    // String.Replace swaps every "%name%" occurrence, so "%x%\a\%x%" needs only
                    // one pass for x.
                    return PartialResolvedShortcutResult.CreatePartiallyResolvedShortcutResult(
                        pathWithShortcuts.Replace(
                            $"{ShortcutCharacter}{shortcut}{ShortcutCharacter}",
                            resolveResult.ResolvedShortcut));
                }
            }

            // Reached only when no resolver claims the name; the unresolved result carries a null
            // path, which ends the loop in TryResolvingPath.
            logger.LogShortcutNotResolved(shortcut);

            return PartialResolvedShortcutResult.CreateUnresolvedShortcutResult();
        }

        private bool IsPartiallyResolvedPathContainingShortcuts(PartialResolvedShortcutResult partiallyResolvedShortcutResult)
        {
            return partiallyResolvedShortcutResult.Resolved && pathShortcutFinder.ContainsShortcutStart(partiallyResolvedShortcutResult.PartiallyResolvedShortcutPath);
        }

        /// <summary>
        /// Pairs a path with a flag. Resolved being true means every shortcut handled so far was
        /// replaced, not that the path is free of % or absolute.
        /// </summary>
        private class PartialResolvedShortcutResult
        {
            private PartialResolvedShortcutResult(ShortcutPath pathWithShortcuts, bool resolved)
            {
                PartiallyResolvedShortcutPath = pathWithShortcuts;
                Resolved = resolved;
            }

            public AbsolutePath ResolvedPath => new AbsolutePath(PartiallyResolvedShortcutPath);

            public bool IsResolvedAbsolutePath => Resolved && AbsolutePath.IsAbsolutePath(PartiallyResolvedShortcutPath);

            public ShortcutPath PartiallyResolvedShortcutPath { get; private set; }

            public bool Resolved { get; private set; }

            public static PartialResolvedShortcutResult CreatePartiallyResolvedShortcutResult(ShortcutPath pathWithShortcuts)
            {
                return new PartialResolvedShortcutResult(pathWithShortcuts, resolved: true);
            }

            public static PartialResolvedShortcutResult CreateUnresolvedShortcutResult()
            {
                return new PartialResolvedShortcutResult(null, resolved: false);
            }
        }
    }
}
