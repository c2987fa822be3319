/*
 * Gives read and write access to the stored window-settings string kept in the application's
 * default Settings object.
 */
namespace Melrotra.Dcml.TemplateChooser.Branding
{
    public class ApplicationSettingsWrapper : IApplicationSettingsWrapper
    {
        public string GetWindowSettings()
        {
            return Properties.Settings.Default.WindowSettings;
        }
        
        public void SetWindowSettings(string settings)
        {
            Properties.Settings.Default.WindowSettings = settings;
            // Saves at once, so each set is persisted immediately.
            Properties.Settings.Default.Save();
        }
    }
}
