/*
 * Folder path of a PowerPoint ribbon, plus an emptiness check.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.DataItems.PowerPointRibbons
{
    public interface IPowerPointRibbon
    {
        AbsoluteFolderPath Path { get; }
        bool IsEmpty();
    }
}
