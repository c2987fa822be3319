/*
 * Loads the document settings; the solution properties loader is optional and defaults to null.
 */
using Melrotra.SolutionProperties;

namespace Melrotra.Documents.DocumentSettings.Accessing
{
    public interface IDocumentSettingsLoader
    {
        /// <summary>
        /// Callers may omit the solution properties loader, in which case null is passed.
        /// </summary>
        DocumentSettings LoadDocumentSettings(ISolutionPropertiesLoader solutionPropertiesLoader = null);
    }
}
