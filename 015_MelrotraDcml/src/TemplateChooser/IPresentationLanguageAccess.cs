using Language = Melrotra.Languages.Language;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Gets the Language to use as Presentation Language
    /// </summary>
    public interface IPresentationLanguageAccess
    {
        /// <summary>
        /// Gets the application presentation language from the tag.
        /// </summary>
        /// <returns>The application presentation language resolved from the tag.</returns>
        Language GetPresentationLanguageFromTag();
    }
}
