/*
 * Reads a smart content's properties XML by extracting the fixed entry Props_2.xml from the
 * archive at the given path as an XDocument.
 */
using Appccelerate.IO;
using Melrotra.Compression;
using System.Xml.Linq;

namespace Melrotra.Documents.SmartContents.Metadata
{
    public class SmartContentMetadataFileLoader
    {
        public const string RelativePropertiesXmlPathInCompressedFile = "Props_2.xml";
        private readonly ZipFileExtractor zipFileExtractor;

        public SmartContentMetadataFileLoader(ZipFileExtractor zipFileExtractor)
        {
            this.zipFileExtractor = zipFileExtractor;
        }

        public virtual XDocument Load(AbsoluteFilePath absoluteSmartContentPath)
        {
            // Extraction and parsing both happen in ZipFileExtractor; this class only supplies the
            // entry name.
            return this.zipFileExtractor.ExtractFileAsXDocument(absoluteSmartContentPath, RelativePropertiesXmlPathInCompressedFile);
        }
    }
}
