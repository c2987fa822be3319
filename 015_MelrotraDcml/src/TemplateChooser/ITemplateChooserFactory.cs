namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Creates an <see cref="ITemplateChooser"/>
    /// </summary>
    public interface ITemplateChooserFactory
    {
        /// <summary>
        /// Creates the <see cref="ITemplateChooser"/>.
        /// </summary>
        /// <returns>The created <see cref="ITemplateChooser"/>.</returns>
        ITemplateChooser Create();
    }
}
