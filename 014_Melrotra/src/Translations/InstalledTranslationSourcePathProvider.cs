/*
 * Points to the translation source installed with the application: the directory from
 * ApplicationDirectoryLocation joined with language.owd. For example, C:\App\ gives
 * C:\App\language.owd.
 */
using Appccelerate.IO;
using System.IO;

namespace Melrotra.Translations
{
    public class InstalledTranslationSourcePathProvider
    {
        public const string LanguageOwd = "language.owd";

        private readonly ApplicationDirectoryLocation applicationDirectoryLocation;

        public InstalledTranslationSourcePathProvider(ApplicationDirectoryLocation applicationDirectoryLocation)
        {
            this.applicationDirectoryLocation = applicationDirectoryLocation;
        }

        public virtual AbsoluteFilePath GetAbsoluteFilePath()
        {
            return Path.Combine(applicationDirectoryLocation.AbsolutePath, LanguageOwd);
        }
    }
}
