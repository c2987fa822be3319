/*
 * Looks up a media file by name in the media custom XML part written by AsposeMediaModifier and
 * returns its decoded bytes. A null or empty name, an absent part, and a missing or empty element
 * all yield a not-found result.
 */
namespace Melrotra.Documents.DataEndpoints.Media
{
    using System;
    using System.Text;
    using System.Xml.Linq;
    using Aspose.Words;
    using Aspose.Words.Markup;
    using Melrotra.Documents.DataEndpoints.Mappings;
    using Melrotra.IO;

    public class AsposeMediaReader
    {
        public virtual MediaResult Read(Document document, string mediaName)
        {
            if (string.IsNullOrEmpty(mediaName))
            {
                return MediaResult.CreateNotFound();
            }

            CustomXmlPart mediaCustomXmlPart = document.GetCustomXmlPartWith(MediaNamespace.Uri);
            if (mediaCustomXmlPart == null)
            {
                return MediaResult.CreateNotFound();
            }

            XElement root = XElement.Parse(Encoding.UTF8.GetString(mediaCustomXmlPart.Data));
            string encodedElementName = XmlLocalNameEncoder.Encode(mediaName);
            XName elementName = (XNamespace)MediaNamespace.Uri + encodedElementName;
            // Only direct children of the root are searched.
            XElement mediaElement = root.Element(elementName);
            if (IsMediaMissingOrEmpty(mediaElement))
            {
                return MediaResult.CreateNotFound();
            }

            // Text that is not valid base64 makes Convert.FromBase64String throw a FormatException
            // rather than return not found.
            byte[] mediaContents = Convert.FromBase64String(mediaElement.Value);
            return MediaResult.CreateFound((File)mediaContents);
        }

        private static bool IsMediaMissingOrEmpty(XElement mediaElement)
        {
            return mediaElement == null || mediaElement.Value == string.Empty;
        }
    }
}
