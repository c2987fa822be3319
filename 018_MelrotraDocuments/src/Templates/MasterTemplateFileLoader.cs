/*
 * Pulls the Templ.dot entry from the root of a master template archive.
 */
namespace Melrotra.Documents.Templates
{
    using Melrotra.Compression;
    using Melrotra.IO;
    using Melrotra.Languages;
    using Appccelerate.IO;

    public class MasterTemplateFileLoader : ITemplateFileLoader
    {
        public const string MasterTemplateRelativePath = "Templ.dot";

        private readonly ZipFileExtractor zipFileExtractor;

        public MasterTemplateFileLoader(ZipFileExtractor zipFileExtractor)
        {
            this.zipFileExtractor = zipFileExtractor;
        }

        /// <summary>
        /// The language is not used: every language gets the same Templ.dot entry.
        /// </summary>
        public File ExtractTemplate(AbsoluteFilePath templateLocation, Language language)
        {
            return this.zipFileExtractor.ExtractFile(templateLocation, MasterTemplateFileLoader.MasterTemplateRelativePath);
        }
    }
}
