namespace Melrotra.Dcml.TemplateChooser.Branding
{
    /// <summary>
    /// Wraps the framework ApplicationSettingsBase class.
    /// </summary>
    public interface IApplicationSettingsWrapper
    {
        /// <summary>
        /// Gets the window settings.
        /// </summary>
        /// <returns>The window settings.</returns>
        string GetWindowSettings();
        
        /// <summary>
        /// Sets the window settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void SetWindowSettings(string settings);
    }
}
