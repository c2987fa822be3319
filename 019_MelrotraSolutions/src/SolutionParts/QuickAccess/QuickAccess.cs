/*
 * Holds a quick access file's absolute path together with the resolved folder and favorite
 * template paths; both lists stay null when only the path is set.
 */
using System.Collections.Generic;
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.QuickAccess
{
    public class QuickAccess : IQuickAccess
    {
        public AbsoluteFilePath AbsoluteFilePath { get; set; }

        public IList<AbsoluteFolderPath> FolderPaths { get; set; }

        public IList<AbsoluteFilePath> FavoriteTemplatePaths { get; set; }
    }
}
