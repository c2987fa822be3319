/*
 * Quick-access settings: one absolute file path, plus settable lists of absolute folder paths and
 * favourite template paths.
 */
using System.Collections.Generic;
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.QuickAccess
{
    public interface IQuickAccess
    {
        AbsoluteFilePath AbsoluteFilePath { get; set; }
        IList<AbsoluteFolderPath> FolderPaths { get; set; }
        IList<AbsoluteFilePath> FavoriteTemplatePaths { get; set; }
    }
}
