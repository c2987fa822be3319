using System.Xml.Linq;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// An element whose settings are written to and read from XML, keyed by its id.
    /// </summary>
    public interface IUiElementSavableSettings
    {
        /// <summary>
        ///     Gets the get ui element id.
        /// </summary>
        string GetUiElementId { get; }

        /// <summary>
        ///     Gets the settings from this element.
        /// </summary>
        /// <param name="settings">The settings for this element.</param>
        void GetSettings(XElement settings);

        /// <summary>
        ///     Sets the settings in this element.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void SetSettings(XElement settings);
    }
}
