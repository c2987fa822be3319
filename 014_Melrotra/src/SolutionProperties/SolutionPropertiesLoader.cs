/*
 * Finds and reads the solution properties file in two hops. The user properties give the
 * configuration file path, and that XML configuration names the properties file, whose path goes
 * through the path resolver. The properties file holds ValuePair elements giving the default
 * document language and profile UID; the language falls back to the configuration's
 * DefaultLanguage. Load returns a not-loaded result when the configuration file is absent or names
 * no properties file.
 */
using Appccelerate.IO;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using Melrotra.UserProperties.Loading;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Melrotra.SolutionProperties
{
    public class SolutionPropertiesLoader : ISolutionPropertiesLoader
    {
        private const string DefaultDocumentLanguage = "DefaultDocumentLanguage";
        private const string DefaultProfileUID = "DefaultProfileUID";

        private readonly IUserPropertiesLoader userPropertiesLoader;
        private readonly IFileSystem fileSystem;
        private readonly IPathResolver pathResolver;

        public SolutionPropertiesLoader(
            IUserPropertiesLoader userPropertiesLoader,
            IFileSystem fileSystem,
            IPathResolver pathResolver)
        {
            this.userPropertiesLoader = userPropertiesLoader;
            this.fileSystem = fileSystem;
            this.pathResolver = pathResolver;
        }

        public LoadResult<ISolutionProperties> Load()
        {
            var melrotraConfigurationFilePath = userPropertiesLoader.Load().Value.PrimaryLocation;
            if (fileSystem.FileExists(melrotraConfigurationFilePath))
            {
                var solutionPropertiesFilePath = GetSolutionPropertiesFilePathFromConfigurationFile(melrotraConfigurationFilePath);
                if (solutionPropertiesFilePath != null)
                {
                    var defaultSolutionLanguage = GetDefaultLanguageFromConfigurationFile(melrotraConfigurationFilePath);

                    return LoadSolutionProperties(solutionPropertiesFilePath.ResolvedPath.AsAbsoluteFilePath, defaultSolutionLanguage);
                }
            }

            return CreateNotFoundResult();
        }

        private LoadResult<ISolutionProperties> CreateNotFoundResult()
        {
            return LoadResult<ISolutionProperties>.CreateNotLoaded();
        }

        private LoadResult<ISolutionProperties> LoadSolutionProperties(AbsoluteFilePath solutionPropertiesFilePath, string defaultSolutionLanguage)
        {
            return LoadResult<ISolutionProperties>.CreateLoaded(CreateSolutionPropertiesFromFile(solutionPropertiesFilePath, defaultSolutionLanguage));
        }

        private SolutionPropertiesContainer CreateSolutionPropertiesFromFile(AbsoluteFilePath solutionPropertiesFilePath, string defaultSolutionLanguage)
        {
            var userPropertiesDocument = fileSystem.LoadAsXDocumentFrom(solutionPropertiesFilePath);
            // An empty or missing DefaultDocumentLanguage falls back to the configuration's
            // DefaultLanguage, which may itself be empty. The chosen string becomes Language
            // through its explicit conversion.
            var language = (Language)(!string.IsNullOrEmpty(GetValue(userPropertiesDocument, DefaultDocumentLanguage)) ? GetValue(userPropertiesDocument, DefaultDocumentLanguage) : defaultSolutionLanguage);

            return new SolutionPropertiesContainer
            {
                DefaultDocumentLanguage = language,
                DefaultProfileUID = GetValue(userPropertiesDocument, DefaultProfileUID)
            };
        }

        /// <summary>
        /// Returns the text of the root's ValuePair child whose Name attribute equals propertyName:
        /// &lt;ValuePair Name="DefaultProfileUID"&gt;abc&lt;/ValuePair&gt; gives "abc". A missing
        /// root or element yields an empty string, not null.
        /// </summary>
        private static string GetValue(XDocument userPropertiesDocument, string propertyName)
        {
            return userPropertiesDocument.Root?.XPathSelectElement($"ValuePair[@Name=\"{propertyName}\"]") != null ?
                userPropertiesDocument.Root?.XPathSelectElement($"ValuePair[@Name=\"{propertyName}\"]")?.Value : string.Empty;
        }

        /// <summary>
        /// Takes DataItem elements whose Type child has Name OawProperties, follows
        /// Type/OawProperties/Location, and keeps the Location with Type attribute "1"; more than
        /// one such Location makes SingleOrDefault throw. Path and Filename are joined and resolved
        /// as a shortcut path. Null means the configuration names no properties file.
        /// </summary>
        private ResolvePathResult GetSolutionPropertiesFilePathFromConfigurationFile(string melrotraConfigurationFilePath)
        {
            var oawPropertiesFileLocation = fileSystem.LoadAsXDocumentFrom(melrotraConfigurationFilePath)
                .Descendants("DataItem")
                .Where(dataItem => dataItem.Element("Type").GetAttributeValueAsString("Name") == "OawProperties")
                .Elements("Type")
                .Elements("OawProperties")
                .Elements("Location")
                .SingleOrDefault(l => l.GetAttributeValueAsString("Type") == "1");

            if (oawPropertiesFileLocation == null)
            {
                return null;
            }

            var path = oawPropertiesFileLocation.GetAttributeValueAsString("Path");
            var filename = oawPropertiesFileLocation.GetAttributeValueAsString("Filename");

            return pathResolver.Resolve((ShortcutPath)Path.Combine(path, filename));
        }

        private string GetDefaultLanguageFromConfigurationFile(string melrotraConfigurationFilePath)
        {
            var defaultLanguageElement = fileSystem.LoadAsXDocumentFrom(melrotraConfigurationFilePath).Root.Element("DefaultLanguage");
            if (defaultLanguageElement == null)
            {
                return string.Empty;
            }

            return defaultLanguageElement.Value;
        }
    }
}
