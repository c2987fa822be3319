/*
 * Locates and reads the user's quick access file. The path comes from the OawQuickAccess data item
 * with IDName QuickAccess, trying the requested location type and then the primary one. Without
 * that data item, the parser falls back to a default file under the user profile placeholder. All
 * paths are resolved with custom shortcuts from the parsed shortcut data items, hence the shortcut
 * dependency. GetQuickAccess then loads the file as XML and resolves each listed folder and
 * favorite template to an absolute path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Solutions.SolutionParts.DataItems;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;
using Melrotra.Solutions.Loading;

namespace Melrotra.Solutions.SolutionParts.QuickAccess
{
    public class QuickAccessParser : DataItemParser, ISolutionPartParser<IQuickAccess>
    {
        /// <summary>
        /// The placeholder is expanded by the path resolver. This default is used only when the
        /// solution has no quick access data item.
        /// </summary>
        private const string DefaultQuickAccessFilePath = "%UserProfilePath%\\Quick Access.opr";
        private readonly IFileSystem fileSystem;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;

        public QuickAccessParser(IFileSystem fileSystem,
            IPathResolverFactory pathResolverFactory,
            IEnvironmentFolder environmentFolder,
            SolutionContainerDependency<IShortcutDataItems> shortcutDataItems)
        {
            this.fileSystem = fileSystem;
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnShortcuts; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var dataItemNode = solutionFileDocument.GetDataItemsOfType("OawQuickAccess").SingleOrDefault(dataItem => GetIdNameOfDataItemElement(dataItem) == "QuickAccess");

            string quickAccessFilePath;
            if (dataItemNode == null)
            {
                var pathResolver = this.pathResolverFactory.Create(this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts());
                // Any exception from resolving the default path or checking for the file yields an
                // empty QuickAccess whose properties are all null.
                try
                {
                    var defaultQaFilePath = (string) pathResolver.Resolve(DefaultQuickAccessFilePath).ResolvedPath.AsAbsoluteFilePath;

                    // A default file that does not exist yet gives an object carrying only its
                    // path, with both lists null, and nothing is loaded.
                    if (!this.fileSystem.FileExists((AbsoluteFilePath) defaultQaFilePath))
                    {
                        return new Melrotra.Solutions.SolutionParts.QuickAccess.QuickAccess { AbsoluteFilePath = (AbsoluteFilePath) defaultQaFilePath };
                    }

                    quickAccessFilePath = defaultQaFilePath;
                }
                catch
                {
                    return new Melrotra.Solutions.SolutionParts.QuickAccess.QuickAccess();
                }
            }
            else
            {
                // A configured path for the requested location type wins; a blank one falls back
                // to the primary location below.
                quickAccessFilePath = GetFullPathOfDataItemElement(dataItemNode, locationType);

                if (string.IsNullOrWhiteSpace(quickAccessFilePath))
                {
                    quickAccessFilePath = GetFullPathOfDataItemElement(dataItemNode, SolutionLocations.Primary);
                }
            }

            // Unlike the default-path branch, errors from loading or resolving the file here are
            // not caught and reach the caller.
            return GetQuickAccess(quickAccessFilePath);
        }

        private IQuickAccess GetQuickAccess(string quickAccessFilePath)
        {
            // A new resolver is built on each call, which resolves the shortcut dependency again.
            var pathResolver = pathResolverFactory.Create(environmentFolder, shortcutDataItems.Resolve().ToCustomShortcuts());
            // The resolved path is used both to load the file and as the stored AbsoluteFilePath,
            // so a later save writes back to the same file.
            var quickAccessAbsoluteFilePath = pathResolver.Resolve(quickAccessFilePath).ResolvedPath.AsAbsoluteFilePath;
            var quickAccessFile = XDocument.Load((string) quickAccessAbsoluteFilePath);

            var folderPaths = new List<AbsoluteFolderPath>();
            var folderPathsInQuickAccess = quickAccessFile.GetQuickAccessFolderPaths();
            foreach (var folderPath in folderPathsInQuickAccess)
            {
                // Folder entries may contain placeholders such as %UserProfilePath% and are
                // expanded the same way as the file path itself.
                var resolvedFolderPath = pathResolver.Resolve(folderPath).ResolvedPath.AsAbsoluteFolderPath;
                folderPaths.Add(resolvedFolderPath);
            }

            var favoriteTemplatePaths = new List<AbsoluteFilePath>();
            var favoriteTemplatePathsInQuickAccess = quickAccessFile.GetFavoriteTemplatePaths();
            foreach (var favoriteTemplatePath in favoriteTemplatePathsInQuickAccess)
            {
                var resolvedFavoriteTemplatePath = pathResolver.Resolve(favoriteTemplatePath).ResolvedPath.AsAbsoluteFilePath;
                favoriteTemplatePaths.Add(resolvedFavoriteTemplatePath);
            }

            return new Melrotra.Solutions.SolutionParts.QuickAccess.QuickAccess { AbsoluteFilePath = quickAccessAbsoluteFilePath, FolderPaths = folderPaths, FavoriteTemplatePaths = favoriteTemplatePaths };
        }
    }
}
