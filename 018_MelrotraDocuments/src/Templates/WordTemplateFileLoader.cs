/*
 * Loads a Word template file whole from the file system, not from an archive. The language
 * argument is ignored, so every language gets the same bytes.
 */
namespace Melrotra.Documents.Templates
{
    using Melrotra.IO;
    using Melrotra.Languages;
    using Appccelerate.IO;

    public class WordTemplateFileLoader : ITemplateFileLoader
    {
        private readonly IFileSystem fileSystem;

        public WordTemplateFileLoader(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public File ExtractTemplate(AbsoluteFilePath templateLocation, Language language)
        {
            return this.fileSystem.LoadFrom(templateLocation);
        }
    }
}
