namespace Melrotra.Dcml.TemplateChooser.Branding
{
    using System.Windows;

    /// <summary>
    /// Window's settings handler interface.
    /// </summary>
    public interface IWindowSettingsHandler
    {
        /// <summary>
        /// El método <c>LoadWindowSettings</c> obtiene las configuraciones de la ventana indicada.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="dialogId">The dialog identifier.</param>
        void LoadWindowSettings(Window window, string dialogId);

        /// <summary>
        /// El método <c>SaveWindowSettings</c> guarda las configuraciones de la ventana indicada.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="dialogId">The dialog identifier.</param>
        void SaveWindowSettings(Window window, string dialogId);

        /// <summary>
        /// El método <c>LoadFromSettingsDocument</c> carga la configuración correspondiente desde el documento.
        /// </summary>
        /// <param name="dialogId">The dialog identifier.</param>
        /// <param name="settingName">Name of the setting.</param>
        string LoadFromSettingsDocument(string dialogId, string settingName);

        /// <summary>
        /// El método <c>SaveToSettingsDocument</c> guarda la configuración correspondiente en el documento.
        /// </summary>
        /// <param name="dialogId">The dialog identifier.</param>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="settingValue">The setting value.</param>
        void SaveToSettingsDocument(string dialogId, string settingName, string settingValue);
    }
}
