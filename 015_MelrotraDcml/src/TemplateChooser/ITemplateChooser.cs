namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Template Chooser component
    /// </summary>
    public interface ITemplateChooser
    {
        /// <summary>
        /// Shows the template chooser.
        /// </summary>
        /// <returns>Contains the chosen item</returns>
        string ShowTemplateChooser();
    }
}
