/*
 * Builds theme definitions from the ThemeDefinition element under the solution root and declares
 * no parsing dependencies. When that element is absent, it returns an object whose three
 * properties are null. When the element is present, each missing child becomes an empty string.
 */
using System.Xml.Linq;

namespace Melrotra.Solutions.SolutionParts.PowerPointSmartContentThemes
{
    public class PowerPointSmartContentThemeDefinitionsParser : ISolutionPartParser<IPowerPointSmartContentThemeDefinitions>
    {
        public int Dependencies
        {
            get { return ParsingDependencies.None; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var themeDefinitionElement = solutionFileDocument.Root.ThemeDefinitionElement();
            if (themeDefinitionElement == null)
            {
                // Null properties here, unlike the empty strings below, mean that the whole
                // ThemeDefinition element was missing.
                return new PowerPointSmartContentThemeDefinitions();
            }
            
            var presentationThemeDefinition = themeDefinitionElement.PresentationThemeDefinitionValueOrEmptyString();
            var slideThemeDefinition = themeDefinitionElement.SlideThemeDefinitionValueOrEmptyString();
            var shapeThemeDefinition = themeDefinitionElement.ShapeThemeDefinitionValueOrEmptyString();
            
            return new PowerPointSmartContentThemeDefinitions {
                PresentationThemeDefinition = presentationThemeDefinition, 
                SlideThemeDefinition = slideThemeDefinition, 
                    ShapeThemeDefinition = shapeThemeDefinition
            };
        }
    }
}
