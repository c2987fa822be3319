/*
 * XML helpers for locating the default branding element and reading its image child values.
 */
using System.Xml.Linq;
using System.Xml.XPath;

namespace Melrotra.Solutions.SolutionParts.Branding
{
    public static class ApplicationBrandingXmlExtensionMethods
    {
        public const string TopImageTag = "Top";
        public const string BottomImageTag = "Bottom";
        public const string BackgroundImageTag = "Background";

        /// <summary>
        /// The leading // matches an AppBranding element at any depth, and XPathSelectElement
        /// returns the first Default child found or null.
        /// </summary>
        private const string DefaultApplicationBrandingElementPosition = "//AppBranding/Default";

        public static XElement GetDefaultApplicationBranding(this XDocument solutionFile)
        {
            return solutionFile.XPathSelectElement(DefaultApplicationBrandingElementPosition);
        }

        /// <summary>
        /// Returns the first direct child's text, or an empty string when no such child exists.
        /// </summary>
        public static string GetChildValueOrEmpty(this XElement parent, string tagName)
        {
            var element = parent.Element(tagName);
            if (element == null)
            {
                return string.Empty;
            }

            return element.Value;
        }
    }
}
