/*
 * Matches one search criterion as a "contains" pattern: a file matches on its file name or its
 * cached display name, and a directory matches on its whole path.
 */
using System.Collections.Generic;
using System.IO;
using Melrotra.Core;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    public class TemplateItemFilter : ITemplateItemFilter
    {
        public string Criteria { get; set; }
        public virtual bool FileMeetsCriteria(string file, IList<KeyValuePair<string, string>> matchedProperties)
        {
            var fileDisplayName = ReferenceHolder.DisplayNameList.ContainsKey(file) ?  ReferenceHolder.DisplayNameList[file] : string.Empty;

            // With Criteria "abc", the pattern is "*abc*". Display names are only looked up in
            // ReferenceHolder.DisplayNameList, never read from the file.
            return Path.GetFileName(file).IsLike(string.Format("*{0}*", Criteria)) || (!string.IsNullOrWhiteSpace(fileDisplayName) && fileDisplayName.IsLike(string.Format("*{0}*", Criteria)));
        }

        public virtual bool DirectoryMeetsCriteria(string directoryPath)
        {
            return directoryPath.IsLike(string.Format("*{0}*", Criteria));
        }
    }
}
