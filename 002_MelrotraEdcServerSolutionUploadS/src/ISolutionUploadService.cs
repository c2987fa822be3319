/*
 * Contract for uploading solution content as raw bytes and reporting the outcome.
 */
namespace Melrotra.EdcServer.SolutionUploadService
{
    public interface ISolutionUploadService
    {
        UploadSolutionResult UploadSolution(byte[] solutionContent);
    }
}
