/*
 * Joins text parts into one string, one part per line, in the order given.
 */
namespace Melrotra.EdcServer.TestClient.ServiceClient
{
    using System.Collections.Generic;
    using System.Text;

    public static class TextOutputFormatter
    {
        public static string FormatTextPartsAsOneText(IEnumerable<string> textParts)
        {
            var output = new StringBuilder();

            // Each part gets a line terminator. Parts a and b yield a, newline, b, newline, using
            // the platform newline, and an empty sequence yields an empty string.
            foreach (var part in textParts)
            {
                output.AppendLine(part);
            }

            return output.ToString();
        }
    }
}
