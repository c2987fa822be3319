/*
 * Contract for getting the solution directory as an absolute folder path.
 */
using Appccelerate.IO;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public interface ISolutionDirectoryPathProvider
    {
        AbsoluteFolderPath GetSolutionDirectoryPath();
    }
}
