/*
 * Absolute path of the solution file and of its containing folder.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.SolutionLocation
{
    public interface ISolutionLocationInformation
    {
        AbsoluteFilePath AbsoluteSolutionPath { get; }
        AbsoluteFolderPath AbsoluteSolutionFolder { get; }
    }
}
