/*
 * Converts one OSC instruction file into a DCML file. The loaded text is parsed as XML, passed
 * through the OSC-to-DCML version 1 transformer, and written to the output path. Nothing is caught
 * here, so a parse or transform failure propagates to the caller, which handles it per file.
 */
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.Dcml.InstructionFileLoading;
using Melrotra.Dcml.InstructionTransforming;
using Melrotra.IO;

namespace Melrotra.DcmlTransformer.OscFileTransforming
{
    public class OscFileTransformer
    {
        private readonly IFileSystem fileSystem;
        private readonly InstructionFileLoader instructionFileLoader;
        private readonly IInstructionTransformerFactory instructionTransformerFactory;

        public OscFileTransformer(
            IFileSystem fileSystem,
            InstructionFileLoader instructionFileLoader, 
            IInstructionTransformerFactory instructionTransformerFactory)
        {
            this.instructionFileLoader = instructionFileLoader;
            this.instructionTransformerFactory = instructionTransformerFactory;
            this.fileSystem = fileSystem;
        }

        public virtual void TransformFile(AbsoluteFilePath inputFilePath, AbsoluteFilePath outputFilePath)
        {
            var oscInstructionXml = this.instructionFileLoader.Load(inputFilePath);
            // Parsing needs the file's text, so it must follow loading; malformed XML throws an
            // XmlException here.
            var oscInstructionXmlElement = XElement.Parse(oscInstructionXml);
            var dcmlInstructionsXmlElement = this.instructionTransformerFactory.GetOscToDcmlV1Transformer().Transform(oscInstructionXmlElement);
            this.fileSystem.SaveTo(outputFilePath, dcmlInstructionsXmlElement);
        }
    }
}
