using System;
using System.IO;
using Ninject.Modules;

namespace Melrotra.IO.PathResolving
{
    /// <summary>
    /// Binds the environment folder with the special folder <c>%melrotra%</c>.
    /// </summary>
    public class EnvironmentFolderModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEnvironmentFolder>().To<EnvironmentFolder>().InTransientScope();
            Bind<ISpecialFolder>().To<MelrotraFolder>().InTransientScope();
        }
    }

    /// <summary>
    /// <c>%melrotra%</c>: the machine-wide folder of melrotra (its configuration file and licences).
    /// </summary>
    public class MelrotraFolder : ISpecialFolder
    {
        public const string Shortcut = "melrotra";

        public ResolveShortcutResult GetPath(string shortcut)
        {
            return shortcut.Equals(Shortcut, StringComparison.InvariantCultureIgnoreCase)
                       ? ResolveShortcutResult.CreateResolvedShortcutResult(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Shortcut))
                       : ResolveShortcutResult.CreateUnresolvedShortcutResult();
        }
    }
}
