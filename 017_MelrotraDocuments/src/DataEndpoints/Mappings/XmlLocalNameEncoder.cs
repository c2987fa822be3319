/*
 * Encodes text into a valid XML local name, then lowercases the hex digits of every _xHHHH_ escape
 * that the encoding produced.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public static class XmlLocalNameEncoder
    {
        public static string Encode(string rawXmlLocalName)
        {
            // For example, "a:b" encodes to "a_x003A_b".
            var encodedValue = XmlConvert.EncodeLocalName(rawXmlLocalName);

            // We need to lowercase the tokens because conditional mapping pattern strategy not works otherwise.
            // http://web.archive.org/web/20140401091815/http://www.openxmldeveloper.org/blog/archive/2010/04/16/The-encoding-and-decoding-of-Microsoft-Word-Content-Control_2E002E002E00_.aspx
            // https://msdn.microsoft.com/en-us/library/xba573xs(v=vs.110).aspx
            var regex = new Regex(@"_x[A-Z0-9]{4}_");

            // Each matched escape is replaced with its lowercase form, so "a_x003A_b" becomes
            // "a_x003a_b". Duplicate matches are harmless, because each Replace already rewrites
            // every occurrence.
            return regex.Matches(encodedValue).Cast<Match>().Aggregate(
                encodedValue,
                (current, match) => current.Replace(match.Value, match.Value.ToLowerInvariant()));
        }
    }
}
