/*
 * Three theme definitions, held as strings, for presentation, slide and shape theming.
 */
namespace Melrotra.Solutions.SolutionParts.PowerPointSmartContentThemes
{
    public interface IPowerPointSmartContentThemeDefinitions
    {
        string PresentationThemeDefinition { get; }
        string SlideThemeDefinition { get; }
        string ShapeThemeDefinition { get; }
    }
}
