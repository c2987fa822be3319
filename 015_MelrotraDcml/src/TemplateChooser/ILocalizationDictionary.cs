using System;
using System.Globalization;
using System.Windows;
using Melrotra.Translations;
using Melrotra.Dcml.Translations;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Interface for applying localization in UI components.
    /// </summary>
    public interface ILocalizationDictionary
    {
        /// <summary>
        /// Occurs when culture changed.
        /// </summary>
        event Action OnCultureChanged;

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets the 'specific' culture (as opposed to the const 'Neutral' culture).
        /// </summary>
        CultureInfo SpecificCulture { get; }

        /// <summary>
        /// Gets the is in design mode value.
        /// </summary>
        /// <returns>True if Blend or VisualStudio is on, false otherwise.</returns>
        bool GetIsInDesignMode();

        /// <summary>
        /// Adds an event listener.
        /// </summary>
        /// <param name="listener">The event listener to add.</param>
        void AddEventListener(IWeakEventListener listener);

        /// <summary>
        /// Gets the localized object using the current culture. Throws a
        /// resource not found exception when the <paramref name="defaultValue"/> parameter is null or empty and the
        /// resource can not be found in the current localization container.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="defaultValue">The default value of the object (optional parameter). Used when a resource key was not found.</param>
        /// <returns>The localized object of null when the resource does not exist.</returns>
        string GetLocalizedObject(string resourceKey, string defaultValue);

        /// <summary>
        /// Gets the localized object inside a given culture.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="defaultValue">The default value of the object (optional parameter). Used when a resource key was not found.</param>
        /// <param name="cultureToUse">The culture to use.</param>
        /// <returns>The localized object of null when the resource does not exist.</returns>
        string GetLocalizedObject(string resourceKey, string defaultValue, CultureInfo cultureToUse);

        /// <summary>
        /// Gets the localized object using the current culture. Throws a
        /// resource not found exception when the <paramref name="defaultValue"/> parameter is null or empty and the
        /// resource can not be found in the current localization container.
        /// </summary>
        /// <param name="qualifiedResourceKey">The qualified resource key.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="defaultValue">The default value of the object (optional parameter). Used when a resource key was not found.</param>
        /// <returns> The localized object of null when the resource does not exist. </returns>
        string GetLocalizedObject(string qualifiedResourceKey, string resourceKey, string defaultValue);

        /// <summary>
        /// Gets the localized object inside a given culture.
        /// </summary>
        /// <param name="qualifiedResourceKey">The qualified resource key.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="defaultValue">The default value of the object (optional parameter). Used when a resource key was not found.</param>
        /// <param name="cultureToUse">The culture to use.</param>
        /// <returns>The localized object of null when the resource does not exist.</returns>
        string GetLocalizedObject(string qualifiedResourceKey, string resourceKey, string defaultValue, CultureInfo cultureToUse);

        /// <summary>
        /// Registers the translator, to provide translations for the localization dictionary.
        /// </summary>
        /// <param name="translator">The translator to register</param>
        /// <exception cref="ArgumentNullException">Thrown when the translator is null</exception>
        void RegisterTranslator(ITranslator translator);
    }
}
