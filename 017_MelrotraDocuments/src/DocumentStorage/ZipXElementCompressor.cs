/*
 * Turns an XElement into a compact string and back. The element is written as XML without a
 * declaration or indentation, zlib-compressed, then Base64-encoded, and Decompress runs the same
 * steps in reverse. Both public methods are virtual so they can be overridden.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Ionic.Zlib;

namespace Melrotra.Documents.DocumentStorage
{
    public class ZipXElementCompressor
    {
        public virtual string Compress(XElement documentData)
        {
            return Convert.ToBase64String(ZlibStream.CompressBuffer(ConvertToByteArray(documentData)));
        }

        public virtual XElement Decompress(string compressedData)
        {
            // Input that is not valid Base64 makes Convert.FromBase64String throw FormatException
            // before any decompression is tried.
            using (var memoryStream = new MemoryStream(ZlibStream.UncompressBuffer(Convert.FromBase64String(compressedData))))
            {
                return XElement.Load(memoryStream);
            }
        }
        
        private static byte[] ConvertToByteArray(XElement element)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Newlines in text are written as character entities so the unindented output
                // still keeps them when it is reloaded.
                var settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = false, NewLineHandling = NewLineHandling.Entitize };
                using (var xmlWriter = XmlWriter.Create(memoryStream, settings))
                {
                    element.WriteTo(xmlWriter);
                }

                // Runs after the writer's using block has ended, because disposing the writer
                // flushes its buffered output into the stream; reading earlier could miss the
                // tail.
                return memoryStream.ToArray();
            }
        }
    }
}
