/*
 * Registers the file system services with Ninject. The feature yields its one module, which binds
 * IFileSystem to a new FileSystem per request and binds IAccessFactory and IPath to one shared
 * instance each.
 */
using System.Collections.Generic;
using Appccelerate.IO.Access;
using Ninject;
using Ninject.Features;
using Ninject.Modules;

namespace Melrotra.IO
{
    public class FileSystemFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new FileSystemModule();
            }
        }
    }

    public class FileSystemModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IFileSystem>().To<FileSystem>().InTransientScope();
            Bind<IAccessFactory>().To<AccessFactory>().InSingletonScope();
            Bind<IPath>().To<PathAdapter>().InSingletonScope();
        }
    }
}
