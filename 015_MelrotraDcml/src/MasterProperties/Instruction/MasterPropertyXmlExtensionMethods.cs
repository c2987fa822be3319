/*
 * Names the XML tags and attributes used in master property markup and provides extension methods
 * that fetch them from an XElement. Element accessors return the first direct child with the tag,
 * or null. Collection accessors return every such child, in document order. Attribute accessors
 * return an empty string for a missing attribute. The boolean attribute readers give false for a
 * missing attribute or a FALSE match, true for a TRUE match, and null for anything else.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.MasterProperties.Instruction
{
    public static class MasterPropertyXmlExtensionMethods
    {
        /// <summary>
        /// Passing these strings where an XName is expected creates names with no namespace, so
        /// elements in a namespace are not matched.
        /// </summary>
        public const string MasterPropertiesTag = "MasterProperties";
        public const string MasterPropertySetsTag = "MasterPropertySets";
        public const string MasterPropertySetTag = "MasterPropertySet";
        public const string MasterPropertyTag = "MasterProperty";
        public const string IdTag = "Id";

        /// <summary>
        /// FieldNameTag and MasterPropertyFieldNameAttributeName share the text Name. The first
        /// names a child element and the second an attribute.
        /// </summary>
        public const string FieldNameTag = "Name";
        public const string FieldValueTag = "Value";
        public const string MasterPropertyFieldsTag = "Fields";
        public const string MasterPropertyFieldTag = "Field";

        public const string MasterPropertyFieldNameAttributeName = "Name";
        /// <summary>
        /// IDName is an attribute name and is separate from the Id element tag that IdElement
        /// reads.
        /// </summary>
        public const string IdNameAttributeName = "IDName";
        public const string WhereAttributeName = "Where";
        public const string IsAttributeName = "Is";

        public const string ActiveAttributeName = "Active";
        public const string SelectedForOutputAttributeName = "SelectedForOutput";

        /// <summary>
        /// Active and SelectedForOutput exist as both attribute and element names. The parsing step
        /// tests only whether the elements are present.
        /// </summary>
        public const string ActiveTag = "Active";
        public const string SelectedForOutputTag = "SelectedForOutput";

        public const string WhereTag = "Where";
        public const string IsTag = "Is";

        /// <summary>
        /// Profile and Default are private and can be reached only through ProfileElement and
        /// DefaultElement.
        /// </summary>
        const string ProfileTag = "Profile";
        const string DefaultTag = "Default";

        public static string IdNameAttribute(this XElement element)
        {
            return GetAttributeWithName(element, IdNameAttributeName);
        }

        public static string WhereAttribute(this XElement element)
        {
            return GetAttributeWithName(element, WhereAttributeName);
        }

        public static string IsAttribute(this XElement element)
        {
            return GetAttributeWithName(element, IsAttributeName);
        }

        /// <summary>
        /// Because an absent attribute gives false, null here only signals a value that matched
        /// neither TRUE nor FALSE.
        /// </summary>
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

        /// <summary>
        /// Looks only at direct children, so a MasterPropertySets element deeper in the tree is not
        /// found.
        /// </summary>
        public static XElement MasterPropertySetsElement(this XElement element)
        {
            return element.Element(MasterPropertySetsTag);
        }

        public static XElement MasterPropertiesElement(this XElement element)
        {
            return element.Element(MasterPropertiesTag);
        }

        /// <summary>
        /// Elements yields children in document order, and that order decides the order in which
        /// properties are added to a set.
        /// </summary>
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

        public static XElement ActiveElement(this XElement masterPropertySetElement)
        {
            return masterPropertySetElement.Element(ActiveTag);
        }
        
        public static XElement SelectedForOutputElement(this XElement masterPropertySetElement)
        {
            return masterPropertySetElement.Element(SelectedForOutputTag);
        }

        public static XElement ProfileElement(this XElement masterPropertySetElement)
        {
            return masterPropertySetElement.Element(ProfileTag);
        }

        /// <summary>
        /// Calling this on null throws NullReferenceException, which is why the parsing step checks
        /// ProfileElement first.
        /// </summary>
        public static XElement DefaultElement(this XElement profileElement)
        {
            return profileElement.Element(DefaultTag);
        }

        /// <summary>
        /// Shared by sets and properties: a set's Id becomes its id, and a property's Id becomes
        /// its first constructor argument.
        /// </summary>
        public static XElement IdElement(this XElement element)
        {
            return element.Element(IdTag);
        }

        public static XElement WhereElement(this XElement masterPropertyElement)
        {
            return masterPropertyElement.Element(WhereTag);
        }

        public static XElement IsElement(this XElement masterPropertyElement)
        {
            return masterPropertyElement.Element(IsTag);
        }

        public static IEnumerable<XElement> MasterPropertyFieldElements(this XElement masterPropertyFieldsElement)
        {
            return masterPropertyFieldsElement.Elements(MasterPropertyFieldTag);
        }

        public static XElement FieldNameElement(this XElement elements)
        {
            return elements.Element(FieldNameTag);
        }

        public static XElement FieldValueElement(this XElement elements)
        {
            return elements.Element(FieldValueTag);
        }

        /// <summary>
        /// A present but empty attribute also yields an empty string, so callers cannot tell it
        /// apart from a missing one.
        /// </summary>
        static string GetAttributeWithName(this XElement element, string name)
        {
            var attribute = element.Attribute(name);

            if (attribute != null)
            {
                return attribute.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Example: Active="TRUE" gives true, Active="no" gives null, and no Active attribute gives
        /// false.
        /// </summary>
        static bool? GetAttributeWithNameAsBooleanDefaultFalse(this XElement element, string attributeName)
        {
            var attribute = element.Attribute(attributeName);
            // The missing case is tested first, so attribute.Value is never read on null.
            if (attribute == null || StringExtensionMethods.EqualsIgnoringCaseCultureInvariant(attribute.Value, "FALSE"))
            {
                return false;
            }

            if (StringExtensionMethods.EqualsIgnoringCaseCultureInvariant(attribute.Value, "TRUE"))
            {
                return true;
            }

            return null;
        }
    }
}
