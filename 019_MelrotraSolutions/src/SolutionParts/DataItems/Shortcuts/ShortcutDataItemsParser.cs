/*
 * Builds the shortcut collection from every OawShortcut data item, storing each IDName with its
 * path as a ShortcutPath. Paths beginning with .\ are made absolute against the folder holding the
 * solution file, and other paths are kept as written. It depends on no other part, and the
 * path-resolving parsers use its result to resolve their own paths.
 */
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.DataItems.Shortcuts
{
    public class ShortcutDataItemsParser : DataItemParser, ISolutionPartParser<IShortcutDataItems>
    {
        public const string RelativeSolutionFolderPathIdentifier = @".\";

        #region ISolutionPartParser Implementations

        public int Dependencies
        {
            get { return ParsingDependencies.None; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var shortcutDataItemElements = solutionFileDocument.GetDataItemsOfType("OawShortcut");
            var shortcutDataItems = new ShortcutDataItems();
            foreach (var shortcutDataItem in shortcutDataItemElements)
            {
                string idName = GetIdNameOfDataItemElement(shortcutDataItem);
                string fullPath = GetPathWithResolvedRelativeSolutionFolderPath(
                    solutionLoadPath, locationType, shortcutDataItem);

                // A blank path for the requested location falls back to the primary location,
                // which gets the same .\ handling.
                if (string.IsNullOrWhiteSpace(fullPath))
                {
                    fullPath = GetPathWithResolvedRelativeSolutionFolderPath(
                        solutionLoadPath, SolutionLocations.Primary, shortcutDataItem);
                }

                shortcutDataItems.ModifiableShortcuts.Add(new ShortcutDataItem(idName, (ShortcutPath)fullPath));
            }

            return shortcutDataItems; // readonly result
        }

        #endregion

        #region Implementation

        private string GetPathWithResolvedRelativeSolutionFolderPath(
            string solutionLoadPath,
            string locationType,
            XElement shortcutDataItem)
        {
            var fullPath = GetFullPathOfDataItemElement(shortcutDataItem, locationType);
            // Example: for a solution loaded from C:\Sol\solution.xml and the path .\Templates,
            // the parent folder C:\Sol is combined with Templates to give C:\Sol\Templates.
            if (fullPath.StartsWith(RelativeSolutionFolderPathIdentifier))
            {
                fullPath = System.IO.Path.Combine(
                    System.IO.Directory.GetParent(solutionLoadPath).FullName,
                    fullPath.Substring(RelativeSolutionFolderPathIdentifier.Length));
            }

            return fullPath;
        }

        #endregion
    }
}
