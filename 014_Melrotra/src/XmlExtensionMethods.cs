/*
 * Reads attributes and child elements from LINQ to XML as strings, integers, doubles, booleans and
 * enums, and finds, creates or deletes child elements. Many readers return a default instead of
 * throwing when the element, child or attribute is missing: an empty string, zero, false or a
 * value the caller passes in. Boolean readers accept "true" and "false" and otherwise compare
 * against a false marker chosen per caller. Deletion finds its target by matching name and
 * attributes against a template element, descending through the template's single child at each
 * level.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Melrotra
{
    public static class XmlExtensionMethods
    {
        /// <summary>
        /// Used only to split the path in GetAttributeFromXPath.
        /// </summary>
        private const char XPathSeparator = '/';

        /// <summary>
        /// The string converts implicitly to an XName without a namespace, so only attributes
        /// outside any namespace match.
        /// </summary>
        public static bool ContainsAttributeWithName(this XElement element, string attributeName)
        {
            return element.Attributes().Any(attribute => attribute.Name == attributeName);
        }

        public static bool GetAttributeValueAsBooleanDefaultFalse(this XElement element, string attributeName)
        {
            return GetAttributeValueAsBoolean(element, attributeName, false);
        }

        public static bool GetAttributeValueAsBooleanDefaultTrue(this XElement element, string attributeName)
        {
            return GetAttributeValueAsBoolean(element, attributeName, true);
        }

        /// <summary>
        /// Only the exact text "-1" counts as true; "1", "true" and a missing attribute all give
        /// false.
        /// </summary>
        public static bool GetAttributeValueNumberAsBooleanDefaultFalse(this XElement element, string attributeName)
        {
            return GetAttributeValue(element, attributeName) == "-1";
        }

        public static bool GetChildElementValueNumberAsBooleanDefaultFalse(this XElement element, string childElementName)
        {
            return GetChildElementValueAsString(element, childElementName) == "-1";
        }

        /// <summary>
        /// A missing attribute reads as an empty string, which ToIntegerFallbackZero turns into 0.
        /// </summary>
        public static int GetAttributeValueAsIntDefaultZero(this XElement element, string attributeName)
        {
            return GetAttributeValue(element, attributeName).ToIntegerFallbackZero();
        }

        /// <summary>
        /// A missing attribute reads as an empty string, so int.Parse throws FormatException.
        /// </summary>
        public static int GetAttributeValueAsInt(this XElement element, string attributeName)
        {
            // exception on failure
            return int.Parse(GetAttributeValue(element, attributeName), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses with the current culture, so the decimal separator depends on it, and unparseable
        /// text gives 0. A null element throws.
        /// </summary>
        public static double GetElementValueAsDouble(this XElement element)
        {
            double parsedDouble;
            var success = double.TryParse(element.Value, out parsedDouble);

            if (!success)
            {
                return 0;
            }

            return parsedDouble;
        }

        /// <summary>
        /// Returns null, not an empty string, for a null element.
        /// </summary>
        public static string ValueOrDefault(this XElement element)
        {
            return element.OptimisticDereference(c => c.Value);
        }

        public static string GetChildElementValueAsString(this XElement element, string childElementName)
        {
            var childElement = GetChildElement(element, childElementName);

            if (childElement == null)
            {
                return string.Empty;
            }

            return childElement.Value;
        }

        /// <summary>
        /// Child values use "false" as the false marker. "true" and "false" parse in any case,
        /// blank text gives defaultValue, and other text such as "0" or "no" gives true.
        /// </summary>
        public static bool GetChildElementValueAsBoolean(this XElement element, string childElementName, bool defaultValue)
        {
            var childElement = GetChildElement(element, childElementName);

            if (childElement != null)
            {
                return GetValueAsBoolean(childElement.Value, defaultValue, "false");
            }

            return defaultValue;
        }

        public static int GetChildElementValueAsIntDefaultZero(this XElement element, string childElementName)
        {
            var childElement = GetChildElement(element, childElementName);

            if (childElement == null)
            {
                return 0;
            }

            return childElement.Value.ToIntegerFallbackZero();
        }

        /// <summary>
        /// Parsing is case-sensitive, unlike ToEnum, and numeric text is accepted by Enum.TryParse.
        /// </summary>
        public static TEnum GetChildElementValueAsEnum<TEnum>(this XElement element, string childElementName, TEnum defaultValue) where TEnum : struct
        {
            var childElement = GetChildElement(element, childElementName);

            if (childElement == null)
            {
                return defaultValue;
            }

            TEnum parsed;
            var success = Enum.TryParse(childElement.Value, out parsed);

            if (!success)
            {
                return defaultValue;
            }

            return parsed;
        }

        public static string GetAttributeValueAsString(this XElement element, string attributeName)
        {
            return GetAttributeValue(element, attributeName);
        }

        /// <summary>
        /// elementToDelete is a template: a match needs the same name and at least all of the
        /// template's attributes, and a template with children is followed one level per child.
        /// When nothing matches, nothing is removed.
        /// </summary>
        public static void DeleteElement(this XElement target, XElement elementToDelete)
        {
            var childElement = target.GetChildElement(elementToDelete);

            if (childElement != null)
            {
                childElement.Remove();
            }
        }

        /// <summary>
        /// The name is evaluated as an XPath relative to element, but a new element is created with
        /// the raw text. A path such as "a/b" that matches nothing therefore makes the XElement
        /// constructor throw.
        /// </summary>
        public static XElement GetChildElementCreateIfNotExisting(this XElement element, string childElementName)
        {
            var childElement = element.XPathSelectElement(childElementName);
            if (childElement == null)
            {
                childElement = new XElement(childElementName);
                element.Add(childElement);
            }

            return childElement;
        }

        /// <summary>
        /// Matches by XName directly instead of by XPath, so the name's namespace is honoured.
        /// </summary>
        public static XElement GetOrCreateChildElement(this XElement element, XName childElementName)
        {
            var childElement = element.Element(childElementName);
            if (childElement == null)
            {
                childElement = new XElement(childElementName);
                element.Add(childElement);
            }

            return childElement;
        }

        /// <summary>
        /// Walks the slash-separated names one child at a time, taking the first child of each
        /// name, and empty segments from leading or doubled slashes are dropped. After a step finds
        /// nothing the rest are skipped, and the null element yields an empty string. Example:
        /// "a//b" with "x" on &lt;r&gt;&lt;a&gt;&lt;b x="1"/&gt;&lt;/a&gt;&lt;/r&gt; gives "1".
        /// </summary>
        public static string GetAttributeFromXPath(this XElement element, string xpath, string attributeName)
        {
            var pathSegments = xpath.Split(new[] { XPathSeparator }, StringSplitOptions.RemoveEmptyEntries);
            var currentElement = element;
            foreach (var xElementName in pathSegments)
            {
                if (currentElement != null)
                {
                    currentElement = currentElement.Element(xElementName);
                }
            }

            return currentElement.GetAttributeValueAsString(attributeName);
        }

        /// <summary>
        /// Returns null for a null parent or a missing child, and the first child with that name
        /// wins.
        /// </summary>
        private static XElement GetChildElement(XElement element, string childElementName)
        {
            if (element != null)
            {
                return element.Element(childElementName);
            }

            return null;
        }

        /// <summary>
        /// For a leaf template this finds the single child with the template's name whose
        /// attributes include all of the template's, and more than one match makes SingleOrDefault
        /// throw. For a template with children it descends into the first child of that name,
        /// ignoring the template's attributes, and recurses with the template's child; Single
        /// throws unless the template has exactly one child.
        /// </summary>
        private static XElement GetChildElement(this XContainer target, XElement elementToDelete)
        {
            if (!elementToDelete.HasElements)
            {
                return target.Elements(elementToDelete.Name)
                    .Where(element => AllExistingAttributesMatch(elementToDelete, element))
                    .SingleOrDefault();
            }

            var intermediateElement = target.Element(elementToDelete.Name);
            if (intermediateElement == null)
            {
                return null;
            }

            return intermediateElement.GetChildElement(elementToDelete.Elements().Single());
        }

        /// <summary>
        /// True when each attribute of the first element appears with the same value on the second.
        /// Extra attributes on the second are allowed, and a first element without attributes
        /// matches any element.
        /// </summary>
        private static bool AllExistingAttributesMatch(XElement firstElement, XElement secondElement)
        {
            return firstElement
                .Attributes()
                .All(
                    attribute =>
                        secondElement.Attributes().Any(
                            secondAttribute => secondAttribute.Name == attribute.Name && secondAttribute.Value == attribute.Value));
        }

        /// <summary>
        /// Attribute values use "0" as the false marker, so "1" or "yes" give true and "0" gives
        /// false.
        /// </summary>
        private static bool GetAttributeValueAsBoolean(XElement element, string attributeName, bool defaultValue)
        {
            return GetValueAsBoolean(GetAttributeValue(element, attributeName), defaultValue, "0");
        }

        /// <summary>
        /// bool.TryParse accepts "true" and "false" in any case and with surrounding whitespace.
        /// Only other text is compared, exactly and case-sensitively, with falseValueString.
        /// </summary>
        private static bool GetValueAsBoolean(string value, bool defaultValue, string falseValueString)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            bool parsedValue;
            if (!bool.TryParse(value, out parsedValue))
            {
                parsedValue = value != falseValueString;
            }

            return parsedValue;
        }

        /// <summary>
        /// A missing element and a missing attribute both give an empty string, so callers cannot
        /// tell them apart from an attribute that is present but empty.
        /// </summary>
        private static string GetAttributeValue(XElement element, string attributeName)
        {
            if (element == null)
            {
                return string.Empty;
            }

            var attribute = element.Attribute(attributeName);

            if (attribute == null)
            {
                return string.Empty;
            }

            return attribute.Value;
        }
    }
}
