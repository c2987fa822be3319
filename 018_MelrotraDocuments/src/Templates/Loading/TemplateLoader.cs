using System;
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Appccelerate.IO;
using Melrotra.Documents.Loading;
using Melrotra.Documents.Reporting;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using Melrotra.Languages;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words;

namespace Melrotra.Documents.Templates.Loading
{
    /// <summary>
    ///    Loads templates from various sources and store it into word templates.
    /// </summary>
    public class TemplateLoader : ITemplateLoader
    {
        /// <summary>
        ///    Occurs when loading a template.
        /// </summary>
        [EventPublication("topic://StatementProcessingEventOccurred")]
        public event EventHandler<StatementProcessingEventArgs> TemplateLoaded = delegate
                                                                                  {
                                                                                  };

        private readonly TemplateLocator templateLocator;
        private readonly AsposeDocumentLoader asposeDocumentLoader;
        private readonly TemplateFileLoaderSelector templateFileLoaderSelector;
        private readonly TemplateContentLoaderSelector templateContentLoaderSelector;
        private readonly IPathResolver pathResolver;
        private readonly StatementMetadata statementMetadata;
        private readonly IFileSystem fileSystem;

        /// <summary>
        ///    Initializes a new instance of a <see cref="TemplateLoader" /> class.
        /// </summary>
        /// <param name="templateLocator">A <see cref="TemplateLocator" />.</param>
        /// <param name="asposeDocumentLoader">A asposeDocumentLoader to convert a byte array into a Document.</param>
        /// <param name="templateFileLoaderSelector">A selector for selecting available Template File loaders.</param>
        /// <param name="templateContentLoaderSelector">A selector for selecting available Template Content loaders.</param>
        /// <param name="pathResolver">A pathResolver to identify any path placeholders and replaces value.</param>
        /// <param name="statementMetadata">The statement for which this loader is created.</param>
        /// <param name="fileSystem">The fileSystem.</param>
        public TemplateLoader(
            TemplateLocator templateLocator,
            AsposeDocumentLoader asposeDocumentLoader,
            TemplateFileLoaderSelector templateFileLoaderSelector,
            TemplateContentLoaderSelector templateContentLoaderSelector,
            IPathResolver pathResolver,
            StatementMetadata statementMetadata,
            IFileSystem fileSystem)
        {
            this.templateLocator = templateLocator;
            this.asposeDocumentLoader = asposeDocumentLoader;
            this.templateFileLoaderSelector = templateFileLoaderSelector;
            this.templateContentLoaderSelector = templateContentLoaderSelector;
            this.pathResolver = pathResolver;
            this.statementMetadata = statementMetadata;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        ///    Loads a template.
        /// </summary>
        /// <param name="templateSource">The template source.</param>
        /// <param name="language">The language of the template.</param>
        /// <param name="templateFolders">The folders in which to search for the template.</param>
        /// <returns>A word document.</returns>
        /// <exception cref="TemplateLoadException">when the source cannot be loaded.</exception>
        public Document Load(string templateSource, Language language, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            // Any failure, including a failed lookup or path resolution, is first reported as an
            // error event and then rethrown as TemplateLoadException with the original source, so
            // callers only see one exception type.
            try
            {
                // The given template folders are searched first. Only when nothing is found there
                // is the source treated as a path that may contain placeholders to resolve.
                var locationResult = this.templateLocator.GetLocation(templateSource, templateFolders);
                if (!locationResult.Found)
                {
                    var resolvePathResult = this.pathResolver.Resolve(templateSource);
                    // A resolved path is loaded the same way as a located file, so both branches
                    // produce the document identically.
                    var document = this.LoadDocumentFromFilePath(resolvePathResult.ResolvedPath.AsAbsoluteFilePath, language);
                    // The Ok event is raised only after the document has loaded, so a failed load
                    // never reports success.
                    this.ReportTemplateLoaded(SourceLoadedProcessingEvent.CreateOk(templateSource));

                    return document;
                }

                var wordTemplateDocument = this.LoadDocumentFromFilePath(locationResult.AbsoluteFilePath, language);
                this.ReportTemplateLoaded(SourceLoadedProcessingEvent.CreateOk(templateSource));
                return wordTemplateDocument;
            }
            catch (Exception exception)
            {
                // The error event is raised before throwing, so event broker subscribers learn of
                // the failure even if the caller catches the exception.
                this.ReportTemplateLoaded(SourceLoadedProcessingEvent.CreateError(templateSource));
                throw new TemplateLoadException(templateSource, exception);
            }
        }

        /// <summary>
        ///    Loads a template.
        /// </summary>
        /// <param name="templatePath">The template source.</param>
        /// <returns>The template content.</returns>
        public ITemplateContent LoadTemplate(string templatePath)
        {
            try
            {
                // The content loader is chosen by the extension as Path.GetExtension returns it,
                // with its leading dot, e.g. ".docx". Whatever the selector throws for an
                // extension is wrapped below.
                var extension = Path.GetExtension(templatePath);
                var templateExtractor = this.templateContentLoaderSelector.Select(extension);
                // No folder search or placeholder resolution happens here, so the caller must pass
                // a full file path.
                return templateExtractor.ExtractFullTemplate((AbsoluteFilePath)templatePath);
            }
            catch (Exception exception)
            {
                throw new TemplateLoadException(templatePath, exception);
            }
        }

        /// <summary>
        ///    Loads a template.
        /// </summary>
        /// <param name="templateSource">The template source.</param>
        /// <param name="templateFolders">The folders in which to search for the template.</param>
        /// <returns>The template content.</returns>
        public ITemplateContent LoadTemplate(string templateSource, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            try
            {
                // Uses the same lookup order as Load, but raises no events.
                var locationResult = this.templateLocator.GetLocation(templateSource, templateFolders);
                var templatePath = locationResult.AbsoluteFilePath;
                if (!locationResult.Found)
                {
                    templatePath = this.pathResolver.Resolve(templateSource).ResolvedPath.AsAbsoluteFilePath;
                }

                var extension = Path.GetExtension(templatePath);
                var templateExtractor = this.templateContentLoaderSelector.Select(extension);
                return templateExtractor.ExtractFullTemplate(templatePath);
            }
            catch (Exception exception)
            {
                throw new TemplateLoadException(templateSource, exception);
            }
        }

        /// <summary>
        ///    Loads the location of a template for a given template file name.
        /// </summary>
        /// <param name="templateFileName">The template file name.</param>
        /// <param name="templateFolders">The folders in which to search for the template.</param>
        /// <exception cref="FileNotFoundException">when a template cannot be found with the given template filename.</exception>
        /// <exception cref="TemplateLoadException">when the source cannot be loaded.</exception>
        /// <returns>The location of the template.</returns>
        public AbsoluteFilePath LoadTemplateFileLocation(string templateFileName, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            try
            {
                // Looks up by file name in the folders, and falls back to resolving the name as a
                // path.
                var locationResult = this.templateLocator.GetLocationByTemplateFileName(templateFileName, templateFolders);
                var templatePath = locationResult.AbsoluteFilePath;
                if (!locationResult.Found)
                {
                    templatePath = this.pathResolver.Resolve(templateFileName).ResolvedPath.AsAbsoluteFilePath;
                }

                return templatePath;
            }
            catch (FileNotFoundException exception)
            {
                // FileNotFoundException passes through unwrapped, so callers can tell a missing
                // template apart from other failures. Every other exception becomes
                // TemplateLoadException.
                throw exception;
            }
            catch (Exception exception)
            {
                throw new TemplateLoadException(templateFileName, exception);
            }
        }

        /// <summary>
        ///    Loads all templates that match a specified extension.
        /// </summary>
        /// <param name="templateExtension">The extension to filter on.</param>
        /// <param name="templateFolders">The folders in which to search for the template.</param>
        /// <returns>The template contents.</returns>
        /// <exception cref="TemplateLoadException">when the source cannot be loaded.</exception>
        public IEnumerable<ITemplateContent> LoadTemplatesByExtension(string templateExtension, IReadOnlyList<AbsoluteFolderPath> templateFolders)
        {
            try
            {
                var filter = new[] { templateExtension };
                var loader = this.templateContentLoaderSelector.Select(templateExtension);
                // ToList runs the folder search once, inside the try, so a failure while locating
                // is wrapped in TemplateLoadException.
                var templatePaths = this.templateLocator.FindByExtensionList(filter, templateFolders).Select(x => x.AbsoluteFilePath).ToList();

                var templateContents = new List<ITemplateContent>();

                foreach (var templatePath in templatePaths)
                {
                    // Each file is extracted on its own. A file that fails is left out and the
                    // rest still load, so the result can be shorter than the files found, or
                    // empty.
                    try
                    {
                        var templateContent = loader.ExtractTemplate(templatePath);
                        templateContents.Add(templateContent);
                    }
                    catch (Exception)
                    {
                    }
                }

                return templateContents;
            }
            catch (Exception exception)
            {
                throw new TemplateLoadException(templateExtension, exception);
            }
        }

        private void ReportTemplateLoaded(IStatementProcessingEvent sourceLoadedProcessingEvent)
        {
            // The sender is null. Subscribers tell statements apart by the metadata carried in the
            // event arguments.
            this.TemplateLoaded(null, new StatementProcessingEventArgs(this.statementMetadata, sourceLoadedProcessingEvent));
        }

        private Document LoadDocumentFromFilePath(AbsoluteFilePath templateFilePath, Language language)
        {
            // The file loader is chosen from the full location and returns the template bytes for
            // the language. Aspose then turns those bytes into a Document.
            var documentAsByteArray = this.ExtractTemplateAsByteArray(templateFilePath, language);
            return this.asposeDocumentLoader.LoadFrom(documentAsByteArray);
        }

        private byte[] ExtractTemplateAsByteArray(AbsoluteFilePath templateLocation, Language language)
        {
            var templateLoader = this.templateFileLoaderSelector.Select(templateLocation);
            // The result is cast to a byte array. Any other return type throws
            // InvalidCastException, which Load wraps like any other failure.
            return (byte[])templateLoader.ExtractTemplate(templateLocation, language);
        }
    }
}
