/*
 * Turns template content back into zip archives and writes them to disk. SaveToZipFile reads and
 * deletes any existing file, asks Build for the bytes and saves them, and puts the old bytes back
 * if a step throws. Build dispatches on the runtime type to one of two private builders. Each
 * builder adds entries from the content's folder lists, fixed-name documents and extra files, plus
 * an empty marker entry whose name carries the version.
 */
namespace Melrotra.Documents
{
    using System;
    using System.IO;
    using Ionic.Zip;
    using Melrotra.IO;
    using Melrotra.Logging;
    using Melrotra.Documents.Templates;
    using Melrotra.Documents.SmartContents;
    using File = Melrotra.IO.File;

    public static class TemplateExtensionMethods
    {
        /// <summary>
        /// The version lives only in an empty entry's name, e.g. "3.2.ver". The content loaders
        /// read it back by taking that name without its extension.
        /// </summary>
        private const string VersionFileNamePattern = @"{0}.ver";
        private const string SavingErrorMessagePattern = "Error occured when saving {0} : {1}";
        
        private const string BmXmlFile = "Bm.xml";
        private const string EmptyDocFile = "Empty.doc";
        private const string PropsXmlFile = "Props.xml";
        private const string Props2XmlFile = "Props_2.xml";
        private const string Props3XmlFile = "Props_3.xml";
        private const string ScriptorXmlFile = "Scriptor.xml";
        private const string TemplDotFile = "Templ.dot";

        /// <summary>
        /// Looks the property up in the properties string with GetElement, then passes the found
        /// text through ElementSpecialCharRestore.
        /// </summary>
        public static string GetTemplateProperty(this string propertiesString, string propertyName)
        {
            return propertiesString.GetElement(propertyName).ElementSpecialCharRestore();
        }

        public static bool SaveToZipFile(this ITemplateContent template, IFileSystem fileSystem, Appccelerate.IO.AbsoluteFilePath filePath, ILogger logger)
        {
            // Starts as an empty byte array, so when no file existed before, the catch writes an
            // empty byte array to filePath.
            File lastFileContent = new byte[] { };
            try
            {
                if (fileSystem.FileExists(filePath))
                {
                    lastFileContent = fileSystem.LoadFrom(filePath);
                    // The old file is deleted before Build runs. A failure while building
                    // therefore also lands in the catch, which restores the saved bytes.
                    fileSystem.DeleteFile(filePath);
                }

                var fileContent = template.Build();
                fileSystem.SaveTo(filePath, fileContent);

                return true;
            }
            catch (Exception e)
            {
                // The error is logged with the template name and the exception message, and false
                // is returned instead of rethrowing.
                logger.Error(TemplateExtensionMethods.SavingErrorMessagePattern, template.Name, e.Message);

                // rollback
                fileSystem.SaveTo(filePath, lastFileContent);
                return false;
            }
        }

        /// <summary>
        /// Chooses a builder by runtime type. Any other ITemplateContent, MasterTemplateContent
        /// included, yields null.
        /// </summary>
        public static byte[] Build(this ITemplateContent template)
        {
            if (template is SmartTemplateContent)
            {
                return ((SmartTemplateContent)template).BuildSmartTemplate();
            }

            if (template is SmartContentFileData)
            {
                return ((SmartContentFileData)template).BuildSmartContent();
            }

            return null;
        }

        private static byte[] BuildSmartTemplate(this SmartTemplateContent template)
        {
            // DotNetZip's AddEntry rejects a name already in the archive. Entry names across the
            // folder lists, fixed files and OtherFiles must therefore not repeat.
            using (ZipFile zip = new ZipFile())
            {
                foreach (File file in template.ContentFolder)
                {
                    zip.AddEntry(file.Name, file);
                }

                foreach (File file in template.TemplatesFolder)
                {
                    zip.AddEntry(file.Name, file);
                }

                // The entry has no bytes; e.g. Version "3.2" makes an entry named "3.2.ver".
                zip.AddEntry(string.Format(VersionFileNamePattern, template.Version), new byte[] { });
                if (template.Bookmark != null)
                {
                    // After serializing with its declaration, each character that
                    // HtmlDecode("&#8211;") produces is written back as the literal entity text
                    // "&#8211;".
                    zip.AddEntry(BmXmlFile, template.Bookmark.TextWithDeclaration().Replace(System.Web.HttpUtility.HtmlDecode("&#8211;"), @"&#8211;"));
                }
                // Each fixed-name entry is written only when its member is non-null. A template
                // loaded with ExtractTemplate alone therefore yields an archive without Empty.doc,
                // Bm.xml or Templ.dot.
                if (template.EmptyDoc != null)
                {
                    zip.AddEntry(EmptyDocFile, template.EmptyDoc);
                }
                if (template.Props != null)
                {
                    zip.AddEntry(PropsXmlFile, template.Props.TextWithDeclaration());
                }
                if (template.Props_3 != null)
                {
                    zip.AddEntry(Props3XmlFile, template.Props_3.TextWithDeclaration());
                }
                if (template.Scriptor != null)
                {
                    zip.AddEntry(ScriptorXmlFile, template.Scriptor.TextWithDeclaration());
                }
                if (template.TemplDot != null)
                {
                    zip.AddEntry(TemplDotFile, template.TemplDot);
                }
                foreach (File file in template.OtherFiles)
                {
                    zip.AddEntry(file.Name, file);
                }
                // The archive is saved to memory and its bytes are returned; nothing is written to
                // disk here.
                using (MemoryStream ms = new MemoryStream())
                {
                    zip.Save(ms);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Same scheme as BuildSmartTemplate, but with no Templates folder, bookmark or Scriptor
        /// entry, and with Props_2.xml in place of Props_3.xml.
        /// </summary>
        private static byte[] BuildSmartContent(this SmartContentFileData content)
        {
            using (ZipFile zip = new ZipFile())
            {
                foreach (File file in content.ContentFolder)
                {
                    zip.AddEntry(file.Name, file);
                }

                zip.AddEntry(string.Format(VersionFileNamePattern, content.Version), new byte[] { });
                if (content.EmptyDoc != null)
                {
                    zip.AddEntry(EmptyDocFile, content.EmptyDoc);
                }
                if (content.Props != null)
                {
                    zip.AddEntry(PropsXmlFile, content.Props.TextWithDeclaration());
                }
                if (content.Props_2 != null)
                {
                    zip.AddEntry(Props2XmlFile, content.Props_2.TextWithDeclaration());
                }
                if (content.TemplDot != null)
                {
                    zip.AddEntry(TemplDotFile, content.TemplDot);
                }
                foreach (File file in content.OtherFiles)
                {
                    zip.AddEntry(file.Name, file);
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    zip.Save(ms);
                    return ms.ToArray();
                }
            }
        }
    }
}
