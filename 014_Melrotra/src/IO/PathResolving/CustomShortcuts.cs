using System;
using System.Collections;
using System.Collections.Generic;

namespace Melrotra.IO.PathResolving
{
    /// <summary>
    /// A shortcut that a solution defines, e.g. <c>%templates%</c> for a folder of the solution.
    /// </summary>
    public class CustomShortcut
    {
        public CustomShortcut(string id, string shortcutPath)
        {
            Id = id;
            ShortcutPath = shortcutPath;
        }

        public string Id { get; private set; }

        public string ShortcutPath { get; private set; }
    }

    /// <summary>
    /// The custom shortcuts that a path resolver knows, looked up by id ignoring case.
    /// </summary>
    public class CustomShortcuts : IEnumerable<CustomShortcut>
    {
        private readonly Dictionary<string, CustomShortcut> shortcuts = new Dictionary<string, CustomShortcut>(StringComparer.InvariantCultureIgnoreCase);

        public static CustomShortcuts Empty => new CustomShortcuts();

        public void Add(CustomShortcut customShortcut)
        {
            shortcuts[customShortcut.Id] = customShortcut;
        }

        public bool TryGetShortcutPath(string id, out string shortcutPath)
        {
            shortcutPath = shortcuts.TryGetValue(id, out var shortcut) ? shortcut.ShortcutPath : null;
            return shortcutPath != null;
        }

        public IEnumerator<CustomShortcut> GetEnumerator() => shortcuts.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Resolves the shortcuts that were handed to the path resolver's factory.
    /// </summary>
    public class CustomShortcutResolver : IPathShortcutResolver
    {
        private readonly CustomShortcuts customShortcuts;

        public CustomShortcutResolver(CustomShortcuts customShortcuts)
        {
            this.customShortcuts = customShortcuts;
        }

        public ResolveShortcutResult ResolveShortcut(string shortcut)
        {
            // A custom shortcut may itself hold shortcuts; the replacer resolves them on its next pass.
            return customShortcuts.TryGetShortcutPath(shortcut, out var shortcutPath)
                       ? ResolveShortcutResult.CreateResolvedShortcutResult(shortcutPath)
                       : ResolveShortcutResult.CreateUnresolvedShortcutResult();
        }
    }
}
