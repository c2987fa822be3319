/*
 * Maps a Language XML element for XmlSerializer. Each property is read from and written to an XML
 * attribute, named like the property except for one case below. Every value stays a string, so
 * identifiers and versions are not parsed here.
 */
namespace Melrotra.Documents.Templates.Properties
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot(ElementName = "Language")]
    public class Language
    {
        [XmlAttribute("LangID")]
        public string LangID { get; set; }

        [XmlAttribute("DisplayName")]
        public string DisplayName { get; set; }

        [XmlAttribute("ID")]
        public string ID { get; set; }

        [XmlAttribute("Info")]
        public string Info { get; set; }

        [XmlAttribute("Title")]
        public string Title { get; set; }

        [XmlAttribute("Subject")]
        public string Subject { get; set; }

        [XmlAttribute("Author")]
        public string Author { get; set; }

        [XmlAttribute("Manager")]
        public string Manager { get; set; }

        [XmlAttribute("Company")]
        public string Company { get; set; }

        [XmlAttribute("Category")]
        public string Category { get; set; }

        [XmlAttribute("Keywords")]
        public string Keywords { get; set; }

        [XmlAttribute("Comments")]
        public string Comments { get; set; }

        [XmlAttribute("ContentType")]
        public string ContentType { get; set; }

        [XmlAttribute("ContentStatus")]
        public string ContentStatus { get; set; }

        /// <summary>
        /// The XML attribute "Language" is bound to LanguageProperty, because C# forbids a member
        /// named like its enclosing class.
        /// </summary>
        [XmlAttribute("Language")]
        public string LanguageProperty { get; set; }

        [XmlAttribute("DocumentVersion")]
        public string DocumentVersion { get; set; }
    }
}
