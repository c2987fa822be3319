/*
 * Holds the parts of a smart content file as a template content. Name and file path are fixed at
 * construction, while version, the named files, XML documents, wizard steps, content folder files
 * and other files are set afterwards.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.IO;
using Melrotra.Documents.Templates;
using File = Melrotra.IO.File;

namespace Melrotra.Documents.SmartContents
{
    public class SmartContentFileData : ITemplateContent
    {
        public SmartContentFileData(string name, string filePath)
        {
            Name = name;
            FilePath = filePath;
        }

        public string Name { get; private set; }

        public string FilePath { get; private set; }

        public string Version { get; set; }
        
        public File EmptyDoc { get; set; }
        
        public XDocument Props { get; set; }
        
        public XDocument Props_2 { get; set; }
        
        public File TemplDot { get; set; }
        
        public string DocumentWizardSteps { get; set; }
        
        public IList<File> ContentFolder { get; set; }
        
        public IList<File> OtherFiles { get; set; }

    }
}
