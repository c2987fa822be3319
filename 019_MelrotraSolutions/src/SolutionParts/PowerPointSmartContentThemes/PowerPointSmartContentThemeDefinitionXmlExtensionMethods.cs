/*
 * Reads the theme definition part of a solution file. One extension finds the ThemeDefinition
 * child of an element, and three more return the text of its presentation, slide and object theme
 * children. A missing child yields an empty string rather than null, so values read through these
 * methods are never null.
 */
using System.Xml.Linq;

namespace Melrotra.Solutions.SolutionParts.PowerPointSmartContentThemes
{
    public static class PowerPointSmartContentThemeDefinitionXmlExtensionMethods
    {
        public const string ThemeDefinitionTag = "ThemeDefinition";
        public const string PresentationThemeDefinitionTag = "PresentationThemeDefinition";
        public const string SlideThemeDefinitionTag = "SlideThemeDefinition";
        /// <summary>
        /// The XML tag is ObjectThemeDefinition even though the members and properties that use it
        /// speak of shapes.
        /// </summary>
        public const string ShapeThemeDefinitionTag = "ObjectThemeDefinition";

        public static XElement ThemeDefinitionElement(this XElement element)
        {
            return element.Element(ThemeDefinitionTag);
        }
        
        public static string PresentationThemeDefinitionValueOrEmptyString(this XElement element)
        {
            var presentationThemeElement = element.Element(PresentationThemeDefinitionTag);
            return ValueOrEmptyString(presentationThemeElement);
        }

        public static string SlideThemeDefinitionValueOrEmptyString(this XElement element)
        {
            var slideThemeElement = element.Element(SlideThemeDefinitionTag);
            return ValueOrEmptyString(slideThemeElement);
        }
        
        public static string ShapeThemeDefinitionValueOrEmptyString(this XElement element)
        {
            //Shape theme element is optional.
            var shapeThemeElement = element.Element(ShapeThemeDefinitionTag);
            return ValueOrEmptyString(shapeThemeElement);
        }
        
        /// <summary>
        /// Value joins the text of all descendant nodes. For example,
        /// &lt;SlideThemeDefinition&gt;Dark&lt;/SlideThemeDefinition&gt; gives "Dark", and a
        /// missing element gives "".
        /// </summary>
        private static string ValueOrEmptyString(this XElement element)
        {
            if (element != null)
            {
                return element.Value;
            }
            return string.Empty;
        }
    }
}
