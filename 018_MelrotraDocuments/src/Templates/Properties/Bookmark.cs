/*
 * Maps a Bookmark XML element for XmlSerializer; its Name, Label and Style attributes become
 * string properties.
 */
namespace Melrotra.Documents.Templates.Properties
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot(ElementName = "Bookmark")]
    public class Bookmark
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Label")]
        public string Label { get; set; }

        [XmlAttribute("Style")]
        public string Style { get; set; }
    }
}
