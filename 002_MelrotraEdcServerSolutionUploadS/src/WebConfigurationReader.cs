/*
 * Reads the upload limit from the httpRuntime section of the application's root web configuration,
 * which is opened again on each call.
 */
using System.Web.Configuration;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public class WebConfigurationReader : IWebConfigurationReader
    {
        private const int DefaultUploadFileSizeInMegaBytes = 4096;

        public float RetrieveMaximumUploadFileSizeFromConfigurationInMegaBytes()
        {
            var applicationConfiguration = WebConfigurationManager.OpenWebConfiguration("~");
            var httpRuntimeSection = applicationConfiguration.GetSection("system.web/httpRuntime") as HttpRuntimeSection;

            // MaxRequestLength is in kilobytes and is divided using integer division, so 5000 KB
            // gives 4 MB rather than 4.88. Without the section the result is 4096.
            return httpRuntimeSection != null
                       ? httpRuntimeSection.MaxRequestLength / 1024
                       : DefaultUploadFileSizeInMegaBytes;
        }
    }
}
