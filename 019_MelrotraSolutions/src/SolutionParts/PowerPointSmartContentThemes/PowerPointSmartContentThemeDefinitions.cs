/*
 * Holds the three theme definition strings of a solution; each stays null when the file has no
 * ThemeDefinition element.
 */
namespace Melrotra.Solutions.SolutionParts.PowerPointSmartContentThemes
{
    public class PowerPointSmartContentThemeDefinitions : IPowerPointSmartContentThemeDefinitions
    {
        public string PresentationThemeDefinition { get; set; }

        public string SlideThemeDefinition { get; set; }

        public string ShapeThemeDefinition { get; set; }
    }
}
