/*
 * Binds the file downloader as a new transient instance per resolution.
 */
using Ninject;
using Ninject.Modules;

namespace Melrotra.EdcServer.WindowsService.Downloads
{
    public class DownloadsModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IFileDownloader>().To<FileDownloader>().InTransientScope();
        }
    }
}
