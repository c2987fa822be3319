/*
 * Finds template files by id, by exact file name or by extension, all through FileFinder. The
 * folder indexes cached in FileFinder are therefore shared across these calls.
 */
namespace Melrotra.Documents.Templates
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Melrotra.IO;
    using Appccelerate.IO;

    public class TemplateLocator
    {
        /// <summary>
        /// Order of preference when only a template id is known.
        /// </summary>
        private static readonly IList<string> OrderedFileExtensions = new List<string> { "owt", "ows", "dotx", "docx" };

        private readonly FileFinder fileFinder;

        public TemplateLocator(FileFinder fileFinder)
        {
            this.fileFinder = fileFinder;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Must")]
        public virtual FindFileResult GetLocation(string templateId, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            // Extensions are the outer loop, so every folder is tried for one extension before the
            // next. A "Letter.owt" in the last folder therefore beats a "Letter.ows" in the first.
            foreach (var extension in TemplateLocator.OrderedFileExtensions)
            {
                var fileName = templateId + "." + extension;
                var fileFindResult = this.fileFinder.Locate(fileName, templateFolders);
                
                if (fileFindResult.Found)
                {
                    return fileFindResult;
                }
            }

            return FindFileResult.CreateNotFound();
        }

        public virtual FindFileResult GetLocationByTemplateFileName(string templateFileName, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            var fileFindResult = this.fileFinder.Locate(templateFileName, templateFolders);

            if (fileFindResult.Found)
            {
                return fileFindResult;
            }

            // Unlike GetLocation, a miss throws FileNotFoundException instead of returning a
            // not-found result.
            throw new FileNotFoundException("Template with file name `" + templateFileName + "` not found.");
        }

        /// <summary>
        /// FileFinder prefixes a dot to entries lacking one, changing this array in place.
        /// </summary>
        public virtual IEnumerable<FindFileByExtensionResult> FindByExtensionList(string[] templateExtensions, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            return this.fileFinder.FindByExtensions(templateExtensions, templateFolders);
        }
    }
}
