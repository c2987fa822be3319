using System.IO;
using System.Text;
using Appccelerate.IO;
using Melrotra.IO;

namespace Melrotra.Dcml.InstructionFileLoading
{
    /// <summary>
    /// Loads an instruction file as text, decoded with the encoding its XML declaration names and
    /// with a leading XmlPrologue function resolved.
    /// </summary>
    public class InstructionFileLoader
    {
        private readonly IFileSystem fileSystem;
        private readonly XmlEncodingReader xmlEncodingReader;
        private readonly XmlPrologueFunctionResolver xmlPrologueFunctionResolver;

        public InstructionFileLoader(IFileSystem fileSystem, XmlEncodingReader xmlEncodingReader, XmlPrologueFunctionResolver xmlPrologueFunctionResolver)
        {
            this.fileSystem = fileSystem;
            this.xmlEncodingReader = xmlEncodingReader;
            this.xmlPrologueFunctionResolver = xmlPrologueFunctionResolver;
        }

        public string Load(AbsoluteFilePath instructionFilePath)
        {
            byte[] content = fileSystem.LoadFrom(instructionFilePath);
            // The declaration is ASCII, so a first reading byte by byte finds its encoding; a byte
            // order mark, when present, wins over it.
            var declaration = xmlPrologueFunctionResolver.ResolveXmlPrologue(Encoding.GetEncoding("ISO-8859-1").GetString(content));
            using (var reader = new StreamReader(new MemoryStream(content), xmlEncodingReader.ReadEncoding(declaration), true))
            {
                return xmlPrologueFunctionResolver.ResolveXmlPrologue(reader.ReadToEnd());
            }
        }
    }
}
