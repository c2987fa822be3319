namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Creates a <see cref="ITemplateItemFilter"/>
    /// </summary>
    public interface ITemplateChooserSearchFactory
    {
        /// <summary>
        /// Creates the search criteria.
        /// </summary>
        /// <returns>The created <see cref="ITemplateItemFilter"/>.</returns>
        ITemplateItemFilter CreateTemplateItemFilter();
    }
}
