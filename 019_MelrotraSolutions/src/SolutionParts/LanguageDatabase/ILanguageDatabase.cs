/*
 * Absolute file path of the language database.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.LanguageDatabase
{
    public interface ILanguageDatabase
    {
        AbsoluteFilePath Path { get; }
    }
}
