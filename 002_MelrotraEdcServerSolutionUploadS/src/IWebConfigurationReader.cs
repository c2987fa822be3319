/*
 * Contract for reading the maximum upload size, in megabytes, from web configuration.
 */
namespace Melrotra.EdcServer.SolutionUploadService
{
    public interface IWebConfigurationReader
    {
        float RetrieveMaximumUploadFileSizeFromConfigurationInMegaBytes();
    }
}
