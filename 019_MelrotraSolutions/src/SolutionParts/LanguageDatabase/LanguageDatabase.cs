/*
 * Holds the absolute file path of the language database, given at construction and not settable
 * from outside the class.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.LanguageDatabase
{
    public class LanguageDatabase : ILanguageDatabase
    {
        public LanguageDatabase(AbsoluteFilePath path)
        {
            this.Path = path;
        }

        public AbsoluteFilePath Path { get; private set; }
    }
}
