/*
 * Log messages for each outcome of loading user properties: loaded and not loaded go to Info, and
 * the three default-path fallbacks go to Debug. Inserted values are wrapped in backticks.
 */
using System.Xml.Linq;
using Melrotra.Logging;

namespace Melrotra.UserProperties.Loading
{
    public static class UserPropertiesLoaderLogExtensionMethods
    {
        /// <summary>
        /// userProperties is turned into text by its ToString. For UserPropertiesContainer that
        /// text lists both locations and the flag but not the language.
        /// </summary>
        public static void LogUserPropertiesLoaded(this ILogger logger, string userPropertiesFilePath, IUserProperties userProperties)
        {
            logger.Info("Loaded user properties from path `" + userPropertiesFilePath + "` with values `" + userProperties + "`.");
        }

        public static void LogUserPropertiesNotLoaded(this ILogger logger)
        {
            logger.Info("No user properties were loaded because they could not be found.");
        }

        /// <summary>
        /// The missing configuration path is the first parameter but appears last in the message
        /// text.
        /// </summary>
        public static void LogUsingDefaultPathOfUserPropertiesFileBecauseMelrotraConfigurationDoesNotExist(this ILogger logger, string notExistingConfigurationPath, string defaultUserPropertiesPath)
        {
            logger.Debug("Using default path `" + defaultUserPropertiesPath + "` to load user properties because melrotra configuration not found at `" + notExistingConfigurationPath + "`.");
        }

        public static void LogUsingDefaultMelrotraConfigurationFilePathBecausePathNotInRegistry(this ILogger logger, string defaultMelrotraConfigurationFilePath)
        {
            logger.Debug("Using default path `" + defaultMelrotraConfigurationFilePath + "` to load melrotra configuration because no path is set in registry.");
        }

        /// <summary>
        /// XDocument.ToString embeds the whole configuration document as XML, so this message can
        /// be long.
        /// </summary>
        public static void LogUsingDefaultPathOfUserPropertiesFileBecauseMelrotraConfigurationDoesNotProvideThePath(this ILogger logger, XDocument melrotraConfigurationFile, string defaultUserPropertiesPath)
        {
            logger.Debug("Using default path `" + defaultUserPropertiesPath + "` to load user properties because melrotra configuration file does not provide the path: `" + melrotraConfigurationFile + "`.");
        }
    }
}
