using System;
using Melrotra.IO.PathResolving;

namespace Melrotra.Dcml.Templates
{
    /// <summary>
    /// Reads a template
    /// </summary>
    public interface ITemplateReader
    {
        /// <summary>
        /// Gets the display name of the template.
        /// </summary>
        /// <param name="templatePath">The path of Template</param>
        /// <param name="languageCode">Language Code</param>
        /// <returns>The display name of the template</returns>
        [Obsolete]
        string GetTemplateDisplayName(string templatePath, string languageCode = "");
    }
}
