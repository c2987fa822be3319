/*
 * Reads a stream from its current position to the end as text. It copies the stream into a memory
 * stream, rewinds the copy and reads it with StreamReader, which defaults to UTF-8 and detects a
 * byte order mark.
 */
using System.IO;

namespace Melrotra
{
    public static class StreamExtensionMethods
    {
        public static string GetAsString(this Stream stream)
        {
            using (var resultStream = stream.CopyToMemoryStream())
            {
                using (var stringStream = new StreamReader(resultStream))
                {
                    return stringStream.ReadToEnd();
                }
            }
        }

        private static MemoryStream CopyToMemoryStream(this Stream stream)
        {
            var resultStream = new MemoryStream();
            stream.CopyTo(resultStream);

            // Without this rewind the reader would start at the end of the copy and return an
            // empty string.
            resultStream.Seek(0, SeekOrigin.Begin);

            return resultStream;
        }
    }
}
