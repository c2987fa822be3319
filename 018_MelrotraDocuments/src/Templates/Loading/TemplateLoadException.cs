using System;

namespace Melrotra.Documents.Templates.Loading
{
    /// <summary>
    ///     Represents a Template load exception that occurs while loading a Template.
    /// </summary>
    public class TemplateLoadException : Exception
    {
        /// <summary>
        ///    Initializes a new instance of a <see cref="TemplateLoadException" /> class.
        /// </summary>
        /// <param name="templateSource">The source from which the template is loaded.</param>
        /// <param name="innerException">The inner exception that caused the occurrence of this exception.</param>
        public TemplateLoadException(string templateSource, Exception innerException)
            : base($"Could not load template `{templateSource}`.", innerException)
        {
            // Keeps the source exactly as the caller gave it, even when it was resolved to another
            // path, so handlers can report what the statement referred to.
            this.TemplateSource = templateSource;
        }

        /// <summary>
        ///     Gets the source from which the template is loaded.
        /// </summary>
        public string TemplateSource { get; private set; }
    }
}
