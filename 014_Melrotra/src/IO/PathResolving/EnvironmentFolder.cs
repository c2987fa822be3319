/*
 * Turns a shortcut name into a folder path in two stages. The first stage is a fixed,
 * case-insensitive table of names bound to the operating system's special folders through
 * Environment.GetFolderPath. If the table gives nothing, the second stage asks each injected
 * ISpecialFolder in turn. The answer is a ResolveShortcutResult whose Resolved flag tells callers
 * whether the path may be read. No field changes after construction, and each lookup queries the
 * environment again.
 */
using System;
using System.Collections.Generic;

namespace Melrotra.IO.PathResolving
{
    public class EnvironmentFolder : IEnvironmentFolder
    {
        /// <summary>
        /// Fallback resolvers, kept as the given sequence and enumerated again on every fallback
        /// lookup; their order decides which one wins when several know the same name.
        /// </summary>
        private readonly IEnumerable<ISpecialFolder> specialFolders;

        /// <summary>
        /// Maps each supported name to a delegate rather than to a path, so a folder is read from
        /// the environment only when its name is looked up. Keys compare with
        /// InvariantCultureIgnoreCase, so "AppData" and "APPDATA" both hit the "appdata" entry.
        /// "mydocuments" and "personal" are two names for the same Personal folder. A duplicate key
        /// in this initializer would make construction throw.
        /// </summary>
        private readonly Dictionary<string, Func<string>> environmentShortcutMap = new Dictionary
            <string, Func<string>>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "admintools", () => Environment.GetFolderPath(Environment.SpecialFolder.AdminTools) },
            { "appdata", () => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) },
            { "cdburning", () => Environment.GetFolderPath(Environment.SpecialFolder.CDBurning) },
            { "commonadmintools", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonAdminTools) },
            { "commonappdata", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) },
            { "commondesktopdirectory", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) },
            { "commondocuments", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) },
            { "commonmusic", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonMusic) },
            { "commonoemlinks", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonOemLinks) },
            { "commonpictures", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures) },
            { "commonprogramfiles", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) },
            { "commonprogramfilesx86", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86) },
            { "commonprograms", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms) },
            { "commonstartmenu", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu) },
            { "commonstartup", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup) },
            { "commontemplates", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonTemplates) },
            { "commonvideos", () => Environment.GetFolderPath(Environment.SpecialFolder.CommonVideos) },
            { "cookies", () => Environment.GetFolderPath(Environment.SpecialFolder.Cookies) },
            { "desktop", () => Environment.GetFolderPath(Environment.SpecialFolder.Desktop) },
            { "desktopdirectory", () => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) },
            { "favorites", () => Environment.GetFolderPath(Environment.SpecialFolder.Favorites) },
            { "fonts", () => Environment.GetFolderPath(Environment.SpecialFolder.Fonts) },
            { "history", () => Environment.GetFolderPath(Environment.SpecialFolder.History) },
            { "internet_cache", () => Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) },
            { "localappdata", () => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) },
            { "localizedresources", () => Environment.GetFolderPath(Environment.SpecialFolder.LocalizedResources) },
            { "mycomputer", () => Environment.GetFolderPath(Environment.SpecialFolder.MyComputer) },
            { "mydocuments", () => Environment.GetFolderPath(Environment.SpecialFolder.Personal) },
            { "mymusic", () => Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) },
            { "mypictures", () => Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) },
            { "myvideos", () => Environment.GetFolderPath(Environment.SpecialFolder.MyVideos) },
            { "networkshortcuts", () => Environment.GetFolderPath(Environment.SpecialFolder.NetworkShortcuts) },
            { "personal", () => Environment.GetFolderPath(Environment.SpecialFolder.Personal) },
            { "printershortcuts", () => Environment.GetFolderPath(Environment.SpecialFolder.PrinterShortcuts) },
            { "programfiles", () => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) },
            { "programfilesx86", () => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) },
            { "programs", () => Environment.GetFolderPath(Environment.SpecialFolder.Programs) },
            { "recent", () => Environment.GetFolderPath(Environment.SpecialFolder.Recent) },
            { "resources", () => Environment.GetFolderPath(Environment.SpecialFolder.Resources) },
            { "sendto", () => Environment.GetFolderPath(Environment.SpecialFolder.SendTo) },
            { "startmenu", () => Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) },
            { "startup", () => Environment.GetFolderPath(Environment.SpecialFolder.Startup) },
            { "system", () => Environment.GetFolderPath(Environment.SpecialFolder.System) },
            { "systemx86", () => Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) },
            { "templates", () => Environment.GetFolderPath(Environment.SpecialFolder.Templates) },
            { "userprofile", () => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) },
            { "windows", () => Environment.GetFolderPath(Environment.SpecialFolder.Windows) }
        };

        /// <summary>
        /// The sequence is stored as given and is read only when a name is missing from the table
        /// or maps to an empty path.
        /// </summary>
        public EnvironmentFolder(IEnumerable<ISpecialFolder> specialFolders)
        {
            this.specialFolders = specialFolders;
        }

        public ResolveShortcutResult GetPath(string shortcut)
        {
            // Table first, fallbacks second: a name found in the table with a non-empty path never
            // reaches the ISpecialFolder instances.
            var environmentShortcutResult = ResolveEnvironmentShortcut(shortcut);
            return environmentShortcutResult.Resolved
                       ? environmentShortcutResult
                       : ResolveSpecialFolder(shortcut);
        }

        /// <summary>
        /// Returns unresolved both when the name is not in the table and when the mapped folder
        /// comes back null or empty. Environment.GetFolderPath returns an empty string for a folder
        /// that does not exist on the current system, so such a name falls through to the
        /// fallbacks. A null shortcut makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private ResolveShortcutResult ResolveEnvironmentShortcut(string shortcut)
        {
            Func<string> resolveShortcut;
            if (environmentShortcutMap.TryGetValue(shortcut, out resolveShortcut))
            {
                // The delegate runs here, so the path reflects the environment at lookup time, not
                // at construction time.
                var environmentFolder = resolveShortcut();
                if (!string.IsNullOrEmpty(environmentFolder))
                {
                    return ResolveShortcutResult.CreateResolvedShortcutResult(environmentFolder);
                }
            }

            return ResolveShortcutResult.CreateUnresolvedShortcutResult();
        }

        /// <summary>
        /// Asks each fallback in sequence order and returns the first resolved answer; later
        /// fallbacks are not called. With an empty sequence, or when none resolves, the result is
        /// unresolved, so callers must check Resolved before reading ResolvedShortcut, which throws
        /// otherwise.
        /// </summary>
        private ResolveShortcutResult ResolveSpecialFolder(string shortcut)
        {
            foreach (var specialFolder in specialFolders)
            {
                var resolveShortcutResult = specialFolder.GetPath(shortcut);
                if (resolveShortcutResult.Resolved)
                {
                    return resolveShortcutResult;
                }
            }

            return ResolveShortcutResult.CreateUnresolvedShortcutResult();
        }
    }
}
