/*
 * Pulls the language-specific template from a smart template archive, picked by the language's
 * numeric culture identifier.
 */
namespace Melrotra.Documents.Templates
{
    using System.IO;
    using Melrotra.Compression;
    using Melrotra.IO;
    using Melrotra.Languages;
    using Appccelerate.IO;
    using File = Melrotra.IO.File;

    public class SmartTemplateFileLoader : ITemplateFileLoader
    {
        public const string SmartTemplateExtension = ".dot";
        public const string SmartTemplateRelativePath = @"Templates\";
        private readonly ZipFileExtractor zipFileExtractor;

        public SmartTemplateFileLoader(ZipFileExtractor zipFileExtractor)
        {
            this.zipFileExtractor = zipFileExtractor;
        }

        public File ExtractTemplate(AbsoluteFilePath templateLocation, Language language)
        {
            // For example, LCID 1031 gives "1031.dot", and Path.Combine makes
            // "Templates\1031.dot", the entry path handed to the extractor.
            var templFileName = language.CultureInfo.LCID + SmartTemplateFileLoader.SmartTemplateExtension;
            var templFileLocation = Path.Combine(SmartTemplateFileLoader.SmartTemplateRelativePath, templFileName);

            return this.zipFileExtractor.ExtractFile(templateLocation, templFileLocation);
        }
    }
}
