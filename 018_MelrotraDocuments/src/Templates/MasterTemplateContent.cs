/*
 * Holds the parts of a master template archive as read by MasterTemplateContentLoader. Name and
 * FilePath are fixed at construction. The other members are set afterwards and stay at their
 * defaults unless the loader fills them.
 */
namespace Melrotra.Documents.Templates
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Melrotra.IO;

    public class MasterTemplateContent : ITemplateContent
    {
        public string Name { get; private set; }

        public string FilePath { get; private set; }

        public string Version { get; set; }

        public MasterTemplateContent(string name, string filePath)
        {
            Name = name;
            FilePath = filePath;
        }

        public XDocument Config { get; set; }

        public File EmptyDoc { get; set; }

        public XDocument Props { get; set; }

        public File TemplDot { get; set; }

        public string DocumentWizardSteps { get; set; }

        public IList<File> OtherFiles { get; set; }
    }
}
