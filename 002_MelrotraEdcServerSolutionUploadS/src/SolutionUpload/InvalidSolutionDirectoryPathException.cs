/*
 * Exception raised when the configured solution directory path cannot be resolved; it carries only
 * a message.
 */
using System;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public class InvalidSolutionDirectoryPathException : ApplicationException
    {
        public InvalidSolutionDirectoryPathException(string message) : base(message)
        {
        }
    }
}
