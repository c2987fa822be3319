/*
 * Converts the Windows service's instruction-state and file-download responses into the public
 * contract types that the web service returns.
 */
using Melrotra.EdcServer.WindowsService.Contract;

namespace Melrotra.EdcServer
{
    public static class EdcServerWindowsServiceResponseExtensionMethods
    {
        public static Contract.PublicInstructionStateResponse ConvertToPublicResponse(this InstructionStateResponse instructionStateResponse)
        {
            var publicFileTokenList = new Contract.PublicFileTokenList();
            // A null FileTokens list becomes an empty public list rather than null, so callers
            // always receive a list; otherwise the tokens are added in their original order.
            if (instructionStateResponse.FileTokens != null)
            {
                foreach (var fileToken in instructionStateResponse.FileTokens)
                {
                    publicFileTokenList.Add(fileToken);
                }
            }

            var publicinstructionStateResponse = new Contract.PublicInstructionStateResponse()
            {
                State = instructionStateResponse.State,
                FileTokens = publicFileTokenList,
            };

            return publicinstructionStateResponse;
        }

        public static Contract.PublicFileDownloadResponse ConvertToPublicResponse(this FileDownloadResponse fileDownloadResponse)
        {
            var publicfileDownloadResponse = new Contract.PublicFileDownloadResponse()
            {
                Content = fileDownloadResponse.Content,
                Name = fileDownloadResponse.Name,
            };
            return publicfileDownloadResponse;
        }
    }
}
