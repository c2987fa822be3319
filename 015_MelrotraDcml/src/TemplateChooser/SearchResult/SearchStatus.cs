namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
    /// <summary>
    /// Status of a template search
    /// </summary>
    public enum SearchStatus
    {
        /// <summary>
        /// The search is running.
        /// </summary>
        SearchInProgress = 0,

        /// <summary>
        /// The search has finished.
        /// </summary>
        SearchFinished = 1,
    }
}
