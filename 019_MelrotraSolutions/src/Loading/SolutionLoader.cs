/*
 * Loads one solution file into a caller-supplied SolutionContainer. It publishes the container in
 * the shared host, reads the file as XML, then hands the document to the parser. The parser fills
 * the container's properties one by one.
 */
using Appccelerate.IO;
using Melrotra.Solutions.Loading.PathResolvingDuringLoading;
using Melrotra.Solutions.Parsing;

namespace Melrotra.Solutions.Loading
{
    public class SolutionLoader : ISolutionLoader
    {
        private readonly SolutionContainerHost solutionContainerHost;
        private readonly SolutionFileReader solutionFileReader;
        private readonly SolutionFileParser solutionFileParser;

        public SolutionLoader(
            SolutionContainerHost solutionContainerHost,
            SolutionFileReader solutionFileReader,
            SolutionFileParser solutionFileParser)
        {
            this.solutionContainerHost = solutionContainerHost;
            this.solutionFileReader = solutionFileReader;
            this.solutionFileParser = solutionFileParser;
        }

        public void Load(AbsoluteFilePath path, string location, SolutionContainer solutionContainer)
        {
            // Must come before parsing: parsers whose dependencies resolve through
            // SolutionContainerHost read this container's already-set properties.
            this.solutionContainerHost.SolutionContainer = solutionContainer;
            var document = this.solutionFileReader.Read(path);
            this.solutionFileParser.ParseSolutionFileIntoSolutionContainer(path, location, solutionContainer, document);
        }
    }
}
