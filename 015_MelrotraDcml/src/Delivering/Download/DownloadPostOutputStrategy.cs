/*
 * Opens nothing after a download: OpenTemporaryFile ignores the path and always returns false.
 */
namespace Melrotra.Dcml.Delivering.Download
{
    public class DownloadPostOutputStrategy : IPostOutputStrategy
    {
        public bool OpenTemporaryFile(string filePath)
        {
            return false;
        }
    }
}
