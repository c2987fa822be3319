using Melrotra.IO.PathResolving.Resolving;

namespace Melrotra.IO.PathResolving
{
    /// <summary>
    /// Resolves the name of a shortcut such as <c>appdata</c> to a folder of this machine.
    /// </summary>
    public interface IEnvironmentFolder
    {
        ResolveShortcutResult GetPath(string shortcut);
    }

    /// <summary>
    /// A folder that is not one of the system's special folders, asked by <see cref="EnvironmentFolder"/> after those.
    /// </summary>
    public interface ISpecialFolder
    {
        ResolveShortcutResult GetPath(string shortcut);
    }

    /// <summary>
    /// Resolves the name of a shortcut; <see cref="PathShortcutReplacer"/> asks the resolvers in binding order.
    /// </summary>
    public interface IPathShortcutResolver
    {
        ResolveShortcutResult ResolveShortcut(string shortcut);
    }

    /// <summary>
    /// Creates a path resolver for the given environment folder and custom shortcuts.
    /// </summary>
    public interface IPathResolverFactory
    {
        IPathResolver Create(IEnvironmentFolder environmentFolder, CustomShortcuts customShortcuts);
    }
}

namespace Melrotra.IO.PathResolving.Resolving
{
    /// <summary>
    /// Replaces the <c>%shortcut%</c> parts of a path and gives the absolute path.
    /// </summary>
    public interface IPathResolver
    {
        ResolvePathResult Resolve(string pathWithShortcuts);
    }
}
