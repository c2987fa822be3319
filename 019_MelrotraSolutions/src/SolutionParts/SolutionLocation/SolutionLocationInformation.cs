/*
 * Holds the solution file's absolute path and the absolute folder that contains it.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.SolutionLocation
{
    public class SolutionLocationInformation : ISolutionLocationInformation
    {
        public AbsoluteFilePath AbsoluteSolutionPath { get; set; }

        public AbsoluteFolderPath AbsoluteSolutionFolder { get; set; }
    }
}
