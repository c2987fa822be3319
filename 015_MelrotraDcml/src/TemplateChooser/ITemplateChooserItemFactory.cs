namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Creates one <see cref="ITemplateChooserItemViewModel"/>
    /// </summary>
    public interface ITemplateChooserItemFactory
    {
        /// <summary>
        /// Creates an <see cref="ITemplateChooserItemViewModel"/>
        /// </summary>
        /// <returns>The created <see cref="ITemplateChooserItemViewModel"/></returns>
        ITemplateChooserItemViewModel CreateTemplateChooserItemViewModel();
    }
}
