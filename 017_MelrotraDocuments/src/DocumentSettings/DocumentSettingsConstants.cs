/*
 * Names the namespace for the document settings custom XML part and the tags of the settings
 * children. It also adds extension methods that return a given element's first child with that
 * tag, or null when there is none.
 */
using System.Xml.Linq;

namespace Melrotra.Documents.DocumentSettings
{
  public static class DocumentSettingsConstants
  {
    public static readonly XNamespace DocumentDataCustomXmlPartNamespace = "http://schemas.melrotra.com/Document";

    public const string DocumentElementTag = "Document";
    public const string SolutionIdTag = "SolutionId";
    public const string LanguageTag = "Language";
    public const string ViewTag = "View";
    public const string PageSelectTag = "PageSelect";
    
    /// <summary>
    /// Element(string) turns the tag into an XName with no namespace, so a child in a namespace is
    /// not found, including one that inherits a default namespace from its parent.
    /// </summary>
    public static XElement SolutionIdentificationElement(this XElement element)
    {
      return element.Element(SolutionIdTag);
    }

    public static XElement LanguageElement(this XElement element)
    {
      return element.Element(LanguageTag);
    }

    public static XElement ViewElement(this XElement element)
    {
      return element.Element(ViewTag);
    }

    public static XElement PageSelectElement(this XElement element)
    {
      return element.Element(PageSelectTag);
    }
  }
}
