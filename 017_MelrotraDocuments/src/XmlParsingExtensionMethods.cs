/*
 * Provides string and XML helpers: parsing without resolving external resources, validation,
 * XmlSerializer round trips, compact document text, a marker escape for ';' and ':=', lookup of
 * 'name:=value' entries, and turning a TRANSLATE root into a Translation call. IsValidXml and
 * ParseXDocument both run the same hex-reference stripping first. ConvertXmlToDocumentFunction
 * validates before it parses, so bad input returns an empty string instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Melrotra.Documents
{
    public static class XmlParsingExtensionMethods
    {
        /// <summary>
        /// Together with ';', this marks the pairs that GetElement reads, in the form
        /// "name:=value;".
        /// </summary>
        private const string ColonEqual = ":=";
        
        /// <summary>
        /// Lazily matches '&gt;', then only whitespace, then '&lt;'. For example, "&lt;a&gt;\r\n
        /// &lt;b/&gt;" becomes "&lt;a&gt;&lt;b/&gt;", so indentation and whitespace-only text
        /// between tags are dropped.
        /// </summary>
        private const string XDocumentRemoveLineBreakPattern = @"\>[\s\r\n]*?\<";
        private const string RemovedLineBreakBrackets = ">" + "<";
        private const string NewLineCharacter = "\r\n";
        
        public static XElement ConvertToXElementPreservingLineBreaks(this string text)
        {
            using (var xmlTextReader = new XmlTextReader(new StringReader(text)))
            {
                // With no resolver, external resources that the text refers to are not fetched
                // while loading.
                xmlTextReader.XmlResolver = null;
                return XElement.Load(xmlTextReader);
            }
        }

        public static string ReadAttributeValueFromXml(this XDocument document, string path, string attributeName)
        {
            var element = document.XPathSelectElement(path);
            // XPathSelectElement returns the first matching element, or null when nothing matches;
            // a missing element gives an empty string.
            if (element == null)
            {
                return string.Empty;
            }

            return element.GetAttributeValueAsString(attributeName);
        }

        public static bool IsValidXml(this string xml)
        {
            try
            {
                // Only XmlException is caught, so a null xml throws from Regex.Replace instead of
                // returning false.
                var xmlTextWithoutExtraChars = ReplaceHexadecimalSymbols(xml);
                new XmlDocument().LoadXml(xmlTextWithoutExtraChars);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
        
        public static XDocument ParseXDocument(this string xml)
        {
            var xmlTextWithoutExtraChars = ReplaceHexadecimalSymbols(xml);
            return XDocument.Parse(xmlTextWithoutExtraChars);
        }
        
        public static T FromXElement<T>(this XElement element)
        {
            // The element must have the root name and shape that XmlSerializer expects for T, or
            // Deserialize throws.
            var ser = new XmlSerializer(typeof(T));
            return (T)ser.Deserialize(element.CreateReader());
        }

        public static XElement ToXElement<T>(this object obj)
        {
	        using (var memoryStream = new MemoryStream())
            using (TextWriter streamWriter = new StreamWriter(memoryStream))
            {
            	var xmlSerializer = new XmlSerializer(typeof(T));
                xmlSerializer.Serialize(streamWriter, obj);
                // StreamWriter(Stream) writes UTF-8 by default, so the buffer is decoded with the
                // same encoding.
                return XElement.Parse(Encoding.UTF8.GetString(memoryStream.ToArray()));
        	}
        }

        public static string Text(this XDocument document, bool showDectaration = false)
        {
            if (document == null)
            {
                return String.Empty;
            }
            
            var text = System.Text.RegularExpressions.Regex.Replace(document.ToString(), XDocumentRemoveLineBreakPattern, RemovedLineBreakBrackets);
            // When the document has no declaration, the null declaration concatenates as empty, so
            // the result starts with a bare "\r\n".
            return showDectaration ? document.Declaration + NewLineCharacter + text : text;
        }
        
        public static string TextWithDeclaration(this XDocument document)
        {
            return document.Text(showDectaration: true);
        }
        
        public static string ElementSpecialCharReplace(this string text)
        {
            // For example, "a:=1;b" becomes "a<ColonEqual/>1<Semicolon/>b";
            // ElementSpecialCharRestore below turns it back.
            return text.Replace(";", "<Semicolon/>")
                       .Replace(ColonEqual, "<ColonEqual/>");
        }
        
        public static string ElementSpecialCharRestore(this string text)
        {
            return text.Replace("<Semicolon/>", ";")
                       .Replace("<ColonEqual/>", ColonEqual);
        }
        
        public static string GetElement(this string propertiesString, string entry)
        {
            var element = string.Empty;
            // Group 1 takes everything after ':=' up to the next ';' or the end of the text. For
            // example, "Size:=A4;Mode:=x" with entry "Mode" gives "x", and an entry that is not
            // there gives an empty string.
            var re = new System.Text.RegularExpressions.Regex($"{entry}{ColonEqual}([^;]*)");
            var match = re.Match(propertiesString);
            if (match.Success)
            {
                element = match.Groups[1].Value;
            }

            return element;
        }

        public static string ConvertXmlToDocumentFunction(this string text, string languageCode = "")
        {
            if (!text.IsValidXml())
            {
                return string.Empty;
            }

            var xmlElement = text.ParseXDocument().Root;
            // The root name is uppercased before the check, so <Translate> and <translate> both
            // match; any other root returns an empty string.
            return xmlElement.Name.LocalName.ToUpper() == TranslateElementName ? 
                xmlElement.ConvertXmlToTranslateDocumentFunction(languageCode) :
                string.Empty;
        }

        public static string ReplaceXMLSpecialCharacter(string targetText)
        {
            if (String.IsNullOrWhiteSpace(targetText))
            {
                return targetText;
            }

            var replacedText = targetText;

            // The ampersand goes first, so the entities written below are not escaped again.
            if (targetText.Contains("&"))
            {
                replacedText = replacedText.Replace("&", "&amp;");
            }

            // The checks test the original text; this is enough because the entities written by
            // earlier steps contain none of the characters that later steps look for.
            if (targetText.Contains(">"))
            {
                replacedText = replacedText.Replace(">", "&gt;");
            }

            if (targetText.Contains("<"))
            {
                replacedText = replacedText.Replace("<", "&lt;");
            }
            
            if (targetText.Contains("'"))
            {
                replacedText = replacedText.Replace("'", "&apos;");
            }

            if (targetText.Contains("\""))
            {
                replacedText = replacedText.Replace("\"", "&quot;");
            }

            return replacedText;
        }
        
        private const string TranslateElementName = "TRANSLATE";
        private static string ConvertXmlToTranslateDocumentFunction(this XElement xmlElement, string languageCode)
        {
            // Neither value is escaped. For example, <Translate>Hello</Translate> with "de" gives
            // [[Translation('Hello', 'de')]]; Value joins all descendant text.
            return $"[[Translation('{xmlElement.Value}', '{languageCode}')]]";
        }

        /// <summary>
        /// Removes "&amp;#x" followed by one character and ';' when the body is not 2 to 4 hex
        /// digits. "&amp;#xZ;" is stripped, "&amp;#x41;" is kept, and "&amp;#xZZ;" is left alone
        /// because '.' matches only one character.
        /// </summary>
        private const string ReplaceHexadecimalSymbolsPattern = "&#x(?![0-9a-fA-F]{2,4};).;";
        private static string ReplaceHexadecimalSymbols(this string text)
        {
            var r = new System.Text.RegularExpressions.Regex(ReplaceHexadecimalSymbolsPattern, System.Text.RegularExpressions.RegexOptions.Compiled);
            return r.Replace(text, string.Empty);
        }
    }
}
