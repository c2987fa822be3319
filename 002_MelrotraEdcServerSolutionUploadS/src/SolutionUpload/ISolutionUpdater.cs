/*
 * Contract for applying new solution content and reporting the steps taken.
 */
namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public interface ISolutionUpdater
    {
        SolutionUpdateResult Update(byte[] newSolutionContent);
    }
}
