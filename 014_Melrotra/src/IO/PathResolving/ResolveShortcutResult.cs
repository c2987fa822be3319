/*
 * Holds the outcome of resolving one shortcut name: a flag and, when resolved, the expanded text.
 * Reading the text after a failed lookup throws InvalidOperationException.
 */
using System;

namespace Melrotra.IO.PathResolving
{
    public class ResolveShortcutResult
    {
        public const string ShortcutIsNotAccessibleWhenNotResolvedExceptionMessage = "Shortcut is not accessible when it could not be resolved";

        private readonly string resolvedShortcut;

        private ResolveShortcutResult(bool resolved, string resolvedShortcut)
        {
            Resolved = resolved;
            this.resolvedShortcut = resolvedShortcut;
        }

        public virtual bool Resolved { get; private set; }

        public virtual string ResolvedShortcut
        {
            get
            {
                // Without this check an unresolved result would return null here instead of
                // failing.
                if (!Resolved)
                {
                    throw new InvalidOperationException(ShortcutIsNotAccessibleWhenNotResolvedExceptionMessage);
                }

                return resolvedShortcut;
            }
        }

        /// <summary>
        /// A resolved result may carry any string, including an empty one; EnvironmentFolder
        /// filters out empty paths before calling this.
        /// </summary>
        public static ResolveShortcutResult CreateResolvedShortcutResult(string resolvedShortcut)
        {
            return new ResolveShortcutResult(resolved: true, resolvedShortcut: resolvedShortcut);
        }

        public static ResolveShortcutResult CreateUnresolvedShortcutResult()
        {
            return new ResolveShortcutResult(resolved: false, resolvedShortcut: null);
        }
    }
}
