/*
 * Logs the path and loads the solution file as an XDocument through the injected file system.
 */
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.Logging;
using System.Xml.Linq;

namespace Melrotra.Solutions.Parsing
{
    public class SolutionFileReader
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;

        public SolutionFileReader(IFileSystem fileSystem, ILogger logger)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        public virtual XDocument Read(AbsoluteFilePath absoluteFilePath)
        {
            this.logger.LogLoadingSolutionFromPath(absoluteFilePath);
            return this.fileSystem.LoadAsXDocumentFrom(absoluteFilePath);
        }
    }
}
