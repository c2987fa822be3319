/*
 * Loads the user properties in three steps: find the configuration file, read from it where the
 * user properties file lives, then parse that file's ValuePair entries. The configuration path
 * comes from the registry and otherwise from a default. If the configuration file is missing or
 * names no location, a default properties path is used instead. Load logs and returns a not-loaded
 * result when the properties path is not resolved or the file is absent, while exceptions raised
 * during parsing propagate to the caller.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Logging;
using Melrotra.UserProperties.Configuration;
using Melrotra.Languages;

namespace Melrotra.UserProperties.Loading
{
    public class UserPropertiesLoader : IUserPropertiesLoader
    {
        /// <summary>
        /// Fallback paths containing %appdata% and %melrotra% tokens; they always pass through the
        /// path resolver before use.
        /// </summary>
        public static readonly ShortcutPath DefaultUserPropertiesFilePath = new ShortcutPath(@"%appdata%\melrotra\Properties.opr");
        public static readonly ShortcutPath DefaultMelrotraConfigurationFileFilePath = new ShortcutPath(@"%melrotra%\melrotra.owa");
        private const string UserPropertiesFileName = "Properties.opr";
        /// <summary>
        /// Names matched against the Name attribute of ValuePair children of the properties
        /// document root.
        /// </summary>
        private const string ProjectPrimary = "Project.Primary";
        private const string ProjectNumberOfRetries = "Project.NumberOfRetries";
        private const string ProjectAlternative = "Project.Alternative";
        private const string AlwaysUseAlternativeLocation = "AlwaysUseAltLoc";
        /// <summary>
        /// Only the exact text "0" means false for AlwaysUseAltLoc, so any other text, including an
        /// empty value, reads as true.
        /// </summary>
        private const string False = "0";
        private const string FrontEndLanguage = "FrontendLanguage";
        private readonly IFileSystem fileSystem;
        private readonly IPathResolver pathResolver;
        private readonly IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader;
        private readonly ILogger logger;

        public UserPropertiesLoader(
            IFileSystem fileSystem, 
            IPathResolver pathResolver, 
            IMelrotraConfigurationFilePathRegistryReader melrotraConfigurationFilePathRegistryReader,
            ILogger logger)
        {
            this.fileSystem = fileSystem;
            this.pathResolver = pathResolver;
            this.melrotraConfigurationFilePathRegistryReader = melrotraConfigurationFilePathRegistryReader;
            this.logger = logger;
        }

        /// <summary>
        /// A failed resolution and a resolved but missing file produce the same not-loaded result.
        /// The || skips the FileExists call when resolution failed.
        /// </summary>
        public LoadResult<IUserProperties> Load()
        {
            var userPropertiesFilePathResult = this.DetermineUserPropertiesFilePath();
            if (!userPropertiesFilePathResult.Resolved || !this.fileSystem.FileExists(userPropertiesFilePathResult.ResolvedPath.AsAbsoluteFilePath))
            {
                return this.CreateNotFoundResult();
            }

            return this.LoadUserProperties(userPropertiesFilePathResult.ResolvedPath.AsAbsoluteFilePath);
        }

        /// <summary>
        /// Selects the first ValuePair under the root whose Name equals propertyName and returns
        /// its text. The pair must exist, because with no match the Value read is made on null and
        /// throws. The name is placed unescaped inside quotes in the XPath, so it must not contain
        /// a double quote.
        /// </summary>
        private static string GetValue(XDocument userPropertiesDocument, string propertyName)
        {
            var valuePairElement = userPropertiesDocument.GuardedDereference(x => x.Root)
                                                         .XPathSelectElement(string.Format(@"ValuePair[@Name=""{0}""]", propertyName));
            return valuePairElement.Value;
        }

        /// <summary>
        /// A missing element and a blank or whitespace value both count as not defined.
        /// </summary>
        private static bool IsAlternativeLocationDefined(XElement alternativeLocationElement)
        {
            return alternativeLocationElement != null && !string.IsNullOrWhiteSpace(alternativeLocationElement.Value);
        }

        private LoadResult<IUserProperties> CreateNotFoundResult()
        {
            this.logger.LogUserPropertiesNotLoaded();

            return LoadResult<IUserProperties>.CreateNotLoaded();
        }

        /// <summary>
        /// Parses the file first, then logs the path together with the values' ToString, then wraps
        /// the values as a loaded result.
        /// </summary>
        private LoadResult<IUserProperties> LoadUserProperties(AbsoluteFilePath userPropertiesFilePath)
        {
            var userPropertiesValues = this.CreateUserPropertiesFromFile(userPropertiesFilePath);

            this.logger.LogUserPropertiesLoaded(userPropertiesFilePath, userPropertiesValues);

            return LoadResult<IUserProperties>.CreateLoaded(userPropertiesValues);
        }

        /// <summary>
        /// The primary location is resolved first because it is the fallback for the alternative
        /// location. Project.Primary, AlwaysUseAltLoc and FrontendLanguage are required, and a
        /// missing one throws out of Load.
        /// </summary>
        private UserPropertiesContainer CreateUserPropertiesFromFile(AbsoluteFilePath userPropertiesFilePath)
        {
            var userPropertiesDocument = this.fileSystem.LoadAsXDocumentFrom(userPropertiesFilePath);
            var resolvedPrimaryLocation = this.GetResolvedPrimaryFilePath(userPropertiesDocument);
            var resolvedAlternativeLocation = this.GetResolvedAlternativeFilePathOrDefaultFilePath(userPropertiesDocument, resolvedPrimaryLocation);
            var alwaysUseAlternativeLocation = GetValue(userPropertiesDocument, AlwaysUseAlternativeLocation) != False;
            // The language comes from an explicit cast of the raw string to Language.
            var frontEndLanguage = (Language)GetValue(userPropertiesDocument, FrontEndLanguage);

            return new UserPropertiesContainer
            {
                PrimaryLocation = resolvedPrimaryLocation,
                AlternativeLocation = resolvedAlternativeLocation,
                AlwaysUseAlternativeLocation = alwaysUseAlternativeLocation,
                FrontEndLanguage = frontEndLanguage
            };
        }

        /// <summary>
        /// Unlike the required pairs, Project.Alternative is optional. Example: when it is absent
        /// or blank, AlternativeLocation ends up equal to PrimaryLocation.
        /// </summary>
        private AbsoluteFilePath GetResolvedAlternativeFilePathOrDefaultFilePath(XDocument userPropertiesDocument, AbsoluteFilePath defaultFilePath)
        {
            var alternativeLocationElement = userPropertiesDocument.GuardedDereference(x => x.Root)
                                                              .XPathSelectElement(string.Format(@"ValuePair[@Name=""{0}""]", ProjectAlternative));

            if (!IsAlternativeLocationDefined(alternativeLocationElement))
            {
                return defaultFilePath;
            }

            return this.pathResolver.Resolve((ShortcutPath)alternativeLocationElement.Value).ResolvedPath.AsAbsoluteFilePath;
        }

        /// <summary>
        /// The Project.Primary text is treated as a shortcut path and resolved to an absolute file
        /// path.
        /// </summary>
        private AbsoluteFilePath GetResolvedPrimaryFilePath(XDocument userPropertiesDocument)
        {
            var primaryLocation = GetValue(userPropertiesDocument, ProjectPrimary);
            var resolvedPrimaryLocation = this.pathResolver.Resolve((ShortcutPath)primaryLocation);

            return resolvedPrimaryLocation.ResolvedPath.AsAbsoluteFilePath;
        }

        /// <summary>
        /// A missing configuration file is logged and leads to the default properties path.
        /// Otherwise the path is read from the configuration, which can itself fall back to the
        /// default.
        /// </summary>
        private ResolvePathResult DetermineUserPropertiesFilePath()
        {
            var melrotraConfigurationFile = this.DetermineMelrotraConfigurationFilePath();
            if (!this.fileSystem.FileExists(melrotraConfigurationFile))
            {
                this.logger.LogUsingDefaultPathOfUserPropertiesFileBecauseMelrotraConfigurationDoesNotExist(melrotraConfigurationFile, DefaultUserPropertiesFilePath);

                return GetUserPropertiesDefaultFilePath();
            }

            return GetUserPropertiesFilePathFromConfigurationFile(melrotraConfigurationFile);
        }

        /// <summary>
        /// A registry entry takes priority. Otherwise %melrotra%\melrotra.owa is resolved and the
        /// fallback is logged, and the existence of whichever path is chosen is checked by the
        /// caller.
        /// </summary>
        private AbsoluteFilePath DetermineMelrotraConfigurationFilePath()
        {
            var foundMelrotraConfigFileInRegistry = this.melrotraConfigurationFilePathRegistryReader.GetMelrotraConfigurationFilePath();
            if (foundMelrotraConfigFileInRegistry.Found)
            {
                return foundMelrotraConfigFileInRegistry.AbsoluteFilePath;
            }

            var result = this.pathResolver.Resolve(DefaultMelrotraConfigurationFileFilePath).ResolvedPath.AsAbsoluteFilePath;
            this.logger.LogUsingDefaultMelrotraConfigurationFilePathBecausePathNotInRegistry(result);

            return result;
        }

        /// <summary>
        /// Shared by both default-path fallbacks, one for a missing configuration file and one for
        /// a configuration file with no location.
        /// </summary>
        private ResolvePathResult GetUserPropertiesDefaultFilePath()
        {
            return this.pathResolver.Resolve(DefaultUserPropertiesFilePath);
        }

        private ResolvePathResult GetUserPropertiesFilePathFromConfigurationFile(string melrotraConfigurationFilePath)
        {
            var melrotraConfigurationDocument = this.fileSystem.LoadAsXDocumentFrom((AbsoluteFilePath)melrotraConfigurationFilePath);
            // Finds DataItem elements at any depth whose Type child has Name "OawProperties", then
            // walks Type/OawProperties/Location and keeps the Location whose Type attribute is
            // "1". DataItems without a Type child read as an empty name and are skipped. No match
            // gives null, and more than one match makes SingleOrDefault throw
            // InvalidOperationException.
            var location = melrotraConfigurationDocument.Descendants("DataItem")
                .Where(dataItem => dataItem.Element("Type").GetAttributeValueAsString("Name") == "OawProperties")
                .Elements("Type")
                .Elements("OawProperties")
                .Elements("Location")
                .SingleOrDefault(l => l.GetAttributeValueAsString("Type") == "1");
            if (location == null)
            {
                this.logger.LogUsingDefaultPathOfUserPropertiesFileBecauseMelrotraConfigurationDoesNotProvideThePath(melrotraConfigurationDocument, DefaultUserPropertiesFilePath);

                return this.GetUserPropertiesDefaultFilePath();
            }

            // A missing Path or Filename attribute reads as an empty string. Example: Path
            // "%appdata%\melrotra" and Filename "Properties.opr" combine to
            // "%appdata%\melrotra\Properties.opr", which is then resolved.
            var propertiesPath = location.GetAttributeValueAsString("Path");
            var filename = location.GetAttributeValueAsString("Filename");
            var propertiesFilePath = Path.Combine(propertiesPath, filename);

            return this.pathResolver.Resolve((ShortcutPath)propertiesFilePath);
        }
    }
}
