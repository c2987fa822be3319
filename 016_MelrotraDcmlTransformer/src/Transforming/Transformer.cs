/*
 * Walks the input folder tree for OSC files and converts each one into a .dcml file at the
 * matching place under the output folder. A failure on one file is logged and the loop moves on,
 * so one bad file does not stop the rest.
 */
using Appccelerate.IO;
using Melrotra.DcmlTransformer.OscFileTransforming;
using Melrotra.IO;
using Melrotra.Logging;
using System;
using System.IO;

namespace Melrotra.DcmlTransformer.Transforming
{
    public class Transformer : ITransformer
    {
        public const string OutputFileExtension = ".dcml";
        public const string OscSearchPattern = "*.osc";

        private readonly IFileSystem fileSystem;
        private readonly OscFileTransformer oscFileTransformer;
        private readonly ILogger logger;

        public Transformer(IFileSystem fileSystem, OscFileTransformer oscFileTransformer, ILogger logger)
        {
            this.oscFileTransformer = oscFileTransformer;
            this.logger = logger;
            this.fileSystem = fileSystem;
        }

        public void Transform(AbsoluteFolderPath inputFolder, AbsoluteFolderPath outputFolder)
        {
            foreach (var oscFilePath in this.fileSystem.GetFilesOfRecursive(inputFolder, OscSearchPattern))
            {
                try
                {
                    var outputFilePath = CalculateOutputFilePath(inputFolder, outputFolder, oscFilePath);
                    this.oscFileTransformer.TransformFile(oscFilePath, outputFilePath);
                }
                catch (Exception exception)
                {
                    // Catching every exception keeps the batch going, and the logged error names
                    // the input file that failed.
                    this.logger.LogTransformingWithException(oscFilePath, exception);
                }
            }
        }

        /// <summary>
        /// The input folder text in the file's directory is replaced by the output folder, and the
        /// extension is swapped: with input C:\in and output D:\out, C:\in\a\b.osc becomes
        /// D:\out\a\b.dcml.
        /// </summary>
        private static AbsoluteFilePath CalculateOutputFilePath(AbsoluteFolderPath inputFolder, AbsoluteFolderPath outputFolder, AbsoluteFilePath oscFilePath)
        {
            var oscFilenameWithoutExtension = Path.GetFileNameWithoutExtension(oscFilePath);
            return (AbsoluteFilePath)Path.Combine(
                Path.GetDirectoryName(oscFilePath)
                    .OptimisticDereference(x => x.Replace((string)inputFolder, (string)outputFolder)),
                oscFilenameWithoutExtension + OutputFileExtension);
        }
    }
}
