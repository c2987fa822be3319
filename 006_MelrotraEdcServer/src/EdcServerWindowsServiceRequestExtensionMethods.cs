/*
 * Maps the public upload request onto the internal UploadFileRequest sent to the Windows service,
 * passing Id and Content through unchanged.
 */
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
    public static class EdcServerWindowsServiceRequestExtensionMethods
    {
        public static UploadFileRequest ConvertToInternalRequest(this Contract.PublicUploadFileRequest publicUploadFileRequest)
        {
            var uploadFileRequest = new UploadFileRequest()
            {
                Id = publicUploadFileRequest.Id,
                Content = publicUploadFileRequest.Content,
            };
            return uploadFileRequest;
        }
    }
}
