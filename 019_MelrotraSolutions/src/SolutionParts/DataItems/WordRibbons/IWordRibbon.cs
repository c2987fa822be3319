/*
 * Folder path of a Word ribbon, plus an emptiness check.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.DataItems.WordRibbons
{
    public interface IWordRibbon
    {
        AbsoluteFolderPath Path { get; }
        bool IsEmpty();
    }
}
