using System.Collections.Generic;
using System.IO;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    public partial class TemplateChooserSearchPresenter
    {
        /// <summary>
        /// Finds the folders under the root, at every depth, whose names match the pattern.
        /// </summary>
        private static IEnumerable<string> FindDirectories(string rootFolder, string searchPattern)
        {
            return Directory.EnumerateDirectories(rootFolder, searchPattern, SearchOption.AllDirectories);
        }
    }
}
