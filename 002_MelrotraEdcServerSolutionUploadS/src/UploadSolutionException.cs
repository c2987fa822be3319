/*
 * Exception for upload failures; the upload controls catch it and show its message to the user.
 */
using System;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public class UploadSolutionException : ApplicationException
    {
        public UploadSolutionException()
        {
        }

        public UploadSolutionException(string message) : base(message)
        {
        }
    }
}
