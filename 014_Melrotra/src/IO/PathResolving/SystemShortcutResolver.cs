/*
 * Adapts IEnvironmentFolder to IPathShortcutResolver, passing the shortcut name through unchanged
 * and returning the result as is, whether resolved or not.
 */
namespace Melrotra.IO.PathResolving
{
    public class SystemShortcutResolver : IPathShortcutResolver
    {
        private readonly IEnvironmentFolder environmentFolder;

        public SystemShortcutResolver(IEnvironmentFolder environmentFolder)
        {
            this.environmentFolder = environmentFolder;
        }

        public ResolveShortcutResult ResolveShortcut(string shortcut)
        {
            return environmentFolder.GetPath(shortcut);
        }
    }
}
