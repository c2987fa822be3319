/*
 * Translates view texts into the user's front-end language, or into the solution's default
 * language when the user properties fail to load.
 */
using Melrotra.Dcml.Solutions.Loading;
using Melrotra.Languages;
using Melrotra.Translations;

namespace Melrotra.Dcml.Translations
{
    public class ViewTranslator : IViewTranslator
    {
        private readonly DocumentsSolutionContainer documentsSolutionContainer;
        private readonly ITranslator translator;
        private readonly RuntimeSolutionLocator runtimeSolutionLocator;

        public ViewTranslator(DocumentsSolutionContainer documentsSolutionContainer , ITranslator translator, RuntimeSolutionLocator runtimeSolutionLocator)
        {
            this.documentsSolutionContainer = documentsSolutionContainer;
            this.translator = translator;
            this.runtimeSolutionLocator = runtimeSolutionLocator;
        }

        /// <summary>
        /// Lookup order is the qualified key, then the plain key, then defaultValue; a null or
        /// empty translation counts as missing. User properties are loaded again on every call.
        /// </summary>
        public string Translate(string qualifiedKey, string key, string defaultValue)
        {
            var userPropertiesLoading = runtimeSolutionLocator.LoadUserProperties();
            var culture = userPropertiesLoading.Loaded ? userPropertiesLoading.Value.FrontEndLanguage : documentsSolutionContainer.DefaultLanguage.Value;

            var translationWithQualifiers = translator.Translate(qualifiedKey, culture);
            if (!string.IsNullOrEmpty(translationWithQualifiers))
            {
                return translationWithQualifiers;
            }

            var translationWithoutQualifiers = translator.Translate(key, culture);
            if (!string.IsNullOrEmpty(translationWithoutQualifiers))
            {
                return translationWithoutQualifiers;
            }

            return defaultValue;
        }
    }
}
