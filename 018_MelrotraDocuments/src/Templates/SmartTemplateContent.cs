/*
 * Holds the parts of a smart template archive: the fixed-name XML documents and files, the Content
 * and Templates folder entries, and extra files. Name and FilePath are set at construction and the
 * rest by the loader. BuildSmartTemplate writes them back into an archive.
 */
namespace Melrotra.Documents.Templates
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Melrotra.IO;

    public class SmartTemplateContent : ITemplateContent
    {
        public string Name { get; private set; }

        public string FilePath { get; private set; }

        public string Version { get; set; }

        public SmartTemplateContent(string name, string filePath)
        {
            Name = name;
            FilePath = filePath;
        }

        public XDocument Bookmark { get; set; }

        public string Dialog { get; set; }

        public File EmptyDoc { get; set; }

        public XDocument Props { get; set; }

        public XDocument Props_3 { get; set; }

        public XDocument Scriptor { get; set; }

        public File TemplDot { get; set; }

        public string DocumentWizardSteps { get; set; }

        public IList<File> ContentFolder { get; set; }

        public IList<File> TemplatesFolder { get; set; }

        public IList<File> OtherFiles { get; set; }
    }
}
