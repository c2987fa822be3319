namespace Melrotra.EdcServer.WindowsService.Contract
{
    /// <summary>
    /// Factors response.
    /// </summary>
    public static class ResponseFactory
    {
        /// <summary>
        /// Creates instruction state response with one or more files ready for the client.
        /// </summary>
        /// <param name="responseState">The response state.</param>
        /// <param name="fileTokens">The file tokens.</param>
        /// <returns>Instruction state response.</returns>
        public static InstructionStateResponse CreateInstructionStateResponseWithFiles(string responseState, FileTokenList fileTokens)
        {
            // The list is stored by reference, not copied, so later changes by the caller show up
            // in the response. Passing null replaces the empty default list with null.
            return new InstructionStateResponse
            {
                State = responseState,
                FileTokens = fileTokens
            };
        }

        /// <summary>
        /// Creates file download response with file.
        /// </summary>
        /// <param name="fileContent">Content of the file.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>File download response.</returns>
        public static FileDownloadResponse CreateFileDownloadResponseWithFile(byte[] fileContent, string fileName)
        {
            // The array is stored as passed, without copying. A null argument overrides the
            // empty-array default, so clients may then receive no content member at all.
            return new FileDownloadResponse
            {
                Name = fileName,
                Content = fileContent
            };
        }
    }
}
