using System.Text;
using System.Text.RegularExpressions;

namespace Melrotra.Dcml.InstructionFileLoading
{
    /// <summary>
    /// Reads the encoding that the XML declaration at the start of a text names.
    /// </summary>
    public class XmlEncodingReader
    {
        private static readonly Regex EncodingDeclaration = new Regex(@"^\s*<\?xml[^>]*?\bencoding\s*=\s*[""']([^""']+)[""']");

        /// <summary>
        /// UTF-8 when the text has no declaration or the declaration names no encoding.
        /// </summary>
        public Encoding ReadEncoding(string xml)
        {
            var match = EncodingDeclaration.Match(xml);
            return match.Success ? Encoding.GetEncoding(match.Groups[1].Value) : Encoding.UTF8;
        }
    }
}
