/*
 * An exception that keeps the picture bytes which failed to load or size, alongside the underlying
 * error.
 */
namespace Melrotra.Documents
{
    using System;

    public class InvalidPictureException : Exception
    {
        public InvalidPictureException(string messsage, byte[] image, Exception innerException)
            : base(messsage, innerException)
        {
            Image = image;
        }

        public byte[] Image { get; private set; }
    }
}
