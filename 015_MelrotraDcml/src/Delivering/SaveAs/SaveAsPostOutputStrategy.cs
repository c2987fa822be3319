/*
 * Opens a saved file through the ms-word URI scheme after a save-as delivery. It returns false
 * without starting anything when the file is not on the file system, and true once the process
 * start has been requested.
 */
using System.Diagnostics;
using Appccelerate.IO;
using Melrotra.IO;

namespace Melrotra.Dcml.Delivering.SaveAs
{
    public class SaveAsPostOutputStrategy : IPostOutputStrategy
    {
        private readonly IFileSystem fileSystem;

        public SaveAsPostOutputStrategy(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public bool OpenTemporaryFile(string filePath)
        {
            if (!fileSystem.FileExists(filePath))
            {
                return false;
            }

            Process.Start("ms-word:nft|u|file://" + filePath.Replace("\\", "/"));
            return true;
        }
    }
}
