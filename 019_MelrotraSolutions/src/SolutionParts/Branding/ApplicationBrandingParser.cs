/*
 * Parses the application branding part of a solution. It finds the default branding element and
 * reads its Top, Background and Bottom image paths. Each path is resolved through a path resolver
 * that knows the solution's shortcuts, and the three resolved paths form an ApplicationBranding.
 * Every missing piece raises SolutionConfigurationException, so a successful result always has all
 * three paths resolved.
 */
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.Solutions.SolutionParts.DataItems.Shortcuts;

namespace Melrotra.Solutions.SolutionParts.Branding
{
    using IO.PathResolving;
    using IO.PathResolving.Resolving;

    public class ApplicationBrandingParser : ISolutionPartParser<IApplicationBranding>
    {
        public const string ApplicationBrandingNotFoundExceptionMessage = "Application branding definition could not be found in solution file.";
        public const string ApplicationBrandingNullOrEmptyExceptionMessage = "Application branding null or empty.";

        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly SolutionContainerDependency<IShortcutDataItems> shortcutDataItems;

        public ApplicationBrandingParser(IPathResolverFactory pathResolverFactory, IEnvironmentFolder environmentFolder, SolutionContainerDependency<IShortcutDataItems> shortcutDataItems)
        {
            this.pathResolverFactory = pathResolverFactory;
            this.environmentFolder = environmentFolder;
            this.shortcutDataItems = shortcutDataItems;
        }

        /// <summary>
        /// Rank 1 makes this parser run after rank-0 parsers, so the shortcut data items are
        /// already in the container when ResolvePath reads them.
        /// </summary>
        public int Dependencies => ParsingDependencies.DependsOnShortcuts;

        public static string FormatImagePathCouldNotBeResolvedExceptionMessage(string imagePath)
        {
            return string.Format("Application branding image path `{0}` could not be resolved.", imagePath);
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            // A null result means no AppBranding/Default element exists anywhere in the document.
            var defaultApplicationBranding = solutionFileDocument.GetDefaultApplicationBranding();
            if (defaultApplicationBranding == null)
            {
                throw new SolutionConfigurationException(ApplicationBrandingNotFoundExceptionMessage);
            }

            // All three paths are read before any is resolved, so a missing tag fails before
            // resolution is attempted.
            var topImagePath = GetImagePath(defaultApplicationBranding, ApplicationBrandingXmlExtensionMethods.TopImageTag);
            var backgroundImagePath = GetImagePath(defaultApplicationBranding, ApplicationBrandingXmlExtensionMethods.BackgroundImageTag);
            var bottomImagePath = GetImagePath(defaultApplicationBranding, ApplicationBrandingXmlExtensionMethods.BottomImageTag);

            var resolvedTopImagePath = ResolvePath(topImagePath);
            var resolvedBackgroundImagePath = ResolvePath(backgroundImagePath);
            var resolvedBottomImagePath = ResolvePath(bottomImagePath);

            return new ApplicationBranding
            {
                TopImagePath = resolvedTopImagePath,
                BackgroundImagePath = resolvedBackgroundImagePath,
                BottomImagePath = resolvedBottomImagePath,
            };
        }

        /// <summary>
        /// A missing child element and an empty one both yield the same null-or-empty exception.
        /// </summary>
        private static string GetImagePath(XElement defaultApplicationBranding, string imageTagName)
        {
            var imagePath = defaultApplicationBranding.GetChildValueOrEmpty(imageTagName);
            if (string.IsNullOrEmpty(imagePath))
            {
                throw new SolutionConfigurationException(ApplicationBrandingNullOrEmptyExceptionMessage);
            }

            return imagePath;
        }

        /// <summary>
        /// Builds a fresh resolver per call from the environment folder and the container's custom
        /// shortcuts. If the path does not resolve, the original unresolved text is put in the
        /// exception message.
        /// </summary>
        private AbsoluteFilePath ResolvePath(string imagePath)
        {
            var resolver = this.pathResolverFactory.Create(this.environmentFolder, this.shortcutDataItems.Resolve().ToCustomShortcuts());
            var resolved = resolver.Resolve(imagePath);

            if (!resolved.Resolved)
            {
                throw new SolutionConfigurationException(FormatImagePathCouldNotBeResolvedExceptionMessage(imagePath));
            }

            return resolved.ResolvedPath.AsAbsoluteFilePath;
        }
    }
}
