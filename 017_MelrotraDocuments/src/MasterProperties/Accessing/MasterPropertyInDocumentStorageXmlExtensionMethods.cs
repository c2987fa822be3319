/*
 * Reads master property data from XML through tag and attribute names, child lookups for the
 * MasterProperties, MasterProperty, MasterPropertySet, Fields and Field elements, and attribute
 * readers. String attributes fall back to an empty string when absent, while the flag attributes
 * give true, false or null. Lookups use tags without a namespace, and the single-child lookups
 * return null when the child is missing. Callers must check for that null before chaining the next
 * lookup, because calling Elements on null throws.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Core;

namespace Melrotra.Documents.MasterProperties.Accessing
{
  public static class MasterPropertyInDocumentStorageXmlExtensionMethods
  {
    public const string MasterPropertiesTag = "MasterProperties";
    public const string MasterPropertySetsTag = "MasterPropertySets";
    public const string MasterPropertySetTag = "MasterPropertySet";
    public const string MasterPropertyTag = "MasterProperty";
    public const string MasterPropertyFieldsTag = "Fields";
    public const string MasterPropertyFieldTag = "Field";
    public const string MasterPropertyFieldNameAttributeName = "Name";
    public const string IdNameAttributeName = "IDName";
    public const string ActiveAttributeName = "Active";
    public const string SelectedForOutputAttributeName = "SelectedForOutput";

    public static string IdNameAttribute(this XElement element)
    {
      return GetAttributeWithName(element, IdNameAttributeName);
    }

    public static bool? ActiveAttribute(this XElement element)
    {
      return GetAttributeWithNameAsBooleanDefaultFalse(element, ActiveAttributeName);
    }

    public static bool? SelectedForOutputAttribute(this XElement element)
    {
      return GetAttributeWithNameAsBooleanDefaultFalse(element, SelectedForOutputAttributeName);
    }

    public static string MasterPropertyFieldNameAttribute(this XElement element)
    {
      return GetAttributeWithName(element, MasterPropertyFieldNameAttributeName);
    }

    public static XElement MasterPropertiesElement(this XElement element)
    {
      return element.Element(MasterPropertiesTag);
    }

    public static IEnumerable<XElement> MasterPropertyElements(this XElement masterPropertiesElement)
    {
      return masterPropertiesElement.Elements(MasterPropertyTag);
    }

    public static IEnumerable<XElement> MasterPropertySetElements(this XElement masterPropertiesElement)
    {
      return masterPropertiesElement.Elements(MasterPropertySetTag);
    }

    public static XElement MasterPropertyFieldsElement(this XElement masterPropertyElement)
    {
      return masterPropertyElement.Element(MasterPropertyFieldsTag);
    }

    public static IEnumerable<XElement> MasterPropertyFieldElements(this XElement masterPropertyFieldsElement)
    {
      return masterPropertyFieldsElement.Elements(MasterPropertyFieldTag);
    }
    
    private static string GetAttributeWithName(this XElement element, string name)
    {
      var attribute = element.Attribute(name);
      // An absent attribute and an empty one both give an empty string, so callers cannot tell
      // them apart.
      return attribute == null ? string.Empty : attribute.Value;
    }

    private static bool? GetAttributeWithNameAsBooleanDefaultFalse(this XElement element, string attributeName)
    {
      var attribute = element.Attribute(attributeName);
      // A missing attribute or one matching FALSE gives false, and one matching TRUE gives true.
      // Any other text, such as "yes" or "1", gives null, so callers of ActiveAttribute and
      // SelectedForOutputAttribute must handle a null result.
      if (attribute == null || attribute.Value.EqualsIgnoringCaseCultureInvariant ("FALSE"))
      {
        return false;
      }
      return attribute.Value.EqualsIgnoringCaseCultureInvariant ("TRUE") ? true : (bool?)null;
    }
  }
}
