using System.Collections.Generic;

namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Semantic interpretation of the search string given from the template chooser
    /// </summary>
    public interface ISearchStringParser
    {
        /// <summary>
        /// Parses the specified search string.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        IList<ITemplateItemFilter> Parse(string searchString);
    }
}
