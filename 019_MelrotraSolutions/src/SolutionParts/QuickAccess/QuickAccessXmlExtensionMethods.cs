/*
 * Reads and writes the quick access XML file. Two readers collect the Path attributes of Folder
 * elements under the root and of Template elements in the first Favorites element, skipping
 * elements without Path and returning the strings unresolved for QuickAccessParser to resolve. The
 * writer rebuilds all root content from an IQuickAccess and saves it. It loads an existing file
 * first, so that file's declaration and root element attributes are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.QuickAccess
{
    public static class QuickAccessXmlExtensionMethods
    {
        private const string XmlDeclarationVersion = "1.0";
        private const string XmlDeclarationEncoding = "utf-8";
        private const string XmlDeclarationStandalone = "yes";
        private const string QuickAccessTag = "QuickAccess";
        private const string FolderTag = "Folder";
        private const string FavoritesTag = "Favorites";
        private const string TemplateTag = "Template";
        private const string PathAttribute = "Path";

        public static List<string> GetQuickAccessFolderPaths(this XDocument quickAccessFile)
        {
            var folderPaths = new List<string>();
            // Only direct children of the root are read; Folder elements nested deeper are
            // ignored.
            var folders = quickAccessFile.Root.OptimisticDereference(x => x.Elements(FolderTag)).ToList();

            foreach (var folder in folders)
            {
                var attribute = folder.Attribute(PathAttribute);
                if (attribute != null)
                {
                    folderPaths.Add(attribute.Value);
                }
            }

            return folderPaths;
        }

        public static List<string> GetFavoriteTemplatePaths(this XDocument quickAccessFile)
        {
            var templatePaths = new List<string>();
            // Take(1) limits reading to the first Favorites element. Example: two Favorites
            // elements holding 2 and 3 templates yield 2 paths.
            var templates = quickAccessFile.Root.OptimisticDereference(x => x.Elements(FavoritesTag).Take(1).Elements(TemplateTag)).ToList();

            foreach (var template in templates)
            {
                var attribute = template.Attribute(PathAttribute);
                if (attribute != null)
                {
                    templatePaths.Add(attribute.Value);
                }
            }

            return templatePaths;
        }

        public static void SaveToQuickAccessFileDocument(this IQuickAccess quickAccess)
        {
            XDocument quickAccessXDocument = null;
            if (File.Exists((string)quickAccess.AbsoluteFilePath))
            {
                quickAccessXDocument = XDocument.Load((string)quickAccess.AbsoluteFilePath);
            }
            else
            {
                // With no file on disk, the writer starts from a new document with a utf-8
                // standalone declaration and an empty QuickAccess root.
                quickAccessXDocument = new XDocument(new XDeclaration(XmlDeclarationVersion, XmlDeclarationEncoding, XmlDeclarationStandalone), new XElement(QuickAccessTag));
            }

            var quickAccessElement = quickAccessXDocument.Root;

            // Remove all existing nodes
            quickAccessElement.RemoveNodes();

            // Set new folder elements
            foreach (var folderPath in quickAccess.FolderPaths)
            {
                // Folders are written before the Favorites element, matching the layout that the
                // readers above expect.
                quickAccessElement.Add(new XElement(FolderTag, new XAttribute(PathAttribute, folderPath)));
            }

            // Set new favorites elements
            quickAccessElement.Add(new XElement(FavoritesTag));
            foreach (var templatePath in quickAccess.FavoriteTemplatePaths)
            {
                // Root was cleared above, so Element finds the single Favorites element that was
                // just added.
                quickAccessElement.Element(FavoritesTag).Add(new XElement(TemplateTag, new XAttribute(PathAttribute, templatePath)));
            }

            // Overwrites the file at the same path it was read from, or creates it there.
            quickAccessXDocument.Save((string)quickAccess.AbsoluteFilePath);
        }
    }
}
