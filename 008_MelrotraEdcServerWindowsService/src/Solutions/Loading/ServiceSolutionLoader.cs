/*
 * Finds and loads the solution that an order or a wizard request names. It reads the
 * SolutionDirectoryPath setting, resolves it to a folder, and takes the first *.owp file under the
 * solution id and project id subfolders. It then fills a new DocumentsSolutionContainer with a
 * freshly created solution loader. When instruction metadata is given, it publishes an Ok or Error
 * event on the event broker topic, whichever way the load ends.
 */
using System;
using System.IO;
using System.Linq;
using Appccelerate.EventBroker;
using Appccelerate.IO;
using Appccelerate.IO.Access;
using Melrotra.Configuration;
using Melrotra.Dcml;
using Melrotra.Dcml.Reporting;
using Melrotra.Dcml.Solutions.Loading;
using Melrotra.Documents;
using Melrotra.IO;
using Melrotra.IO.PathResolving;
using Melrotra.Solutions.Loading;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;

namespace Melrotra.EdcServer.WindowsService.Solutions.Loading
{
    /// <summary>
    /// Loads the solution of a solution and project id: the solution file (*.owp) in the folder
    /// &lt;SolutionDirectoryPath&gt;\&lt;solution id&gt;\&lt;project id&gt;, the folder that the upload site fills.
    /// </summary>
    public class ServiceSolutionLoader
    {
        /// <summary>
        /// FindSolutionFile reads this application setting. Its value goes through a path resolver
        /// built on the environment folder with no custom shortcuts, so it may be a relative or
        /// shortcut path.
        /// </summary>
        public const string SolutionDirectoryPathConfigurationKeyName = "SolutionDirectoryPath";
        /// <summary>
        /// If several files match, FindSolutionFile takes the first one that GetFilesOf returns.
        /// </summary>
        private const string SolutionFilePattern = "*.owp";

        private readonly ISolutionLoaderFactory solutionLoaderFactory;
        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;
        private readonly IEnvironmentFolder environmentFolder;
        private readonly IEnvironment environment;
        private readonly IApplicationConfigurationReader applicationConfigurationReader;
        private readonly IPathResolverFactory pathResolverFactory;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// The event starts with an empty handler, so OnSolutionLoaded can raise it without a null
        /// check. The broker hands it to the subscribers of this topic, which also carries other
        /// instruction processing events.
        /// </summary>
        [EventPublication("topic://InstructionProcessingEventOccurred")]
        public event EventHandler<InstructionProcessingEventArgs> SolutionLoaded = (_, __) => { };

        public ServiceSolutionLoader(
            ISolutionLoaderFactory solutionLoaderFactory,
            IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader,
            IEnvironmentFolder environmentFolder,
            IEnvironment environment,
            IApplicationConfigurationReader applicationConfigurationReader,
            IPathResolverFactory pathResolverFactory,
            IFileSystem fileSystem)
        {
            this.solutionLoaderFactory = solutionLoaderFactory;
            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;
            this.environmentFolder = environmentFolder;
            this.environment = environment;
            this.applicationConfigurationReader = applicationConfigurationReader;
            this.pathResolverFactory = pathResolverFactory;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Loads from SolutionLocations.Repository; the overload below does the work.
        /// </summary>
        public DocumentsSolutionContainer Load(SolutionAndProject solutionAndProject, InstructionMetadata instructionMetadata, out AbsoluteFilePath solutionFilePath)
        {
            return this.Load(solutionAndProject, instructionMetadata, SolutionLocations.Repository, out solutionFilePath);
        }

        /// <summary>
        /// Without instruction metadata (wizard requests) no solution-loaded event is published.
        /// </summary>
        public DocumentsSolutionContainer Load(SolutionAndProject solutionAndProject, InstructionMetadata instructionMetadata, string location, out AbsoluteFilePath solutionFilePath)
        {
            // A failure at any step, from finding the file to loading it, publishes an Error event
            // and then rethrows the original exception unchanged.
            try
            {
                solutionFilePath = this.FindSolutionFile(solutionAndProject);
                // Each call gets a new container. The caller receives it only when loading
                // completed without an exception.
                var solutionContainer = new DocumentsSolutionContainer();
                // A new loader is built for each call from the injected master property loader,
                // environment folder and environment.
                this.solutionLoaderFactory.Create(this.masterPropertySourceDefinitionLoader, this.environmentFolder, this.environment)
                    .Load(solutionFilePath, location, solutionContainer);
                this.OnSolutionLoaded(instructionMetadata, SolutionLoadedProcessingEvent.CreateOk());
                return solutionContainer;
            }
            catch (Exception)
            {
                this.OnSolutionLoaded(instructionMetadata, SolutionLoadedProcessingEvent.CreateError());
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        private AbsoluteFilePath FindSolutionFile(SolutionAndProject solutionAndProject)
        {
            var configuredPath = this.applicationConfigurationReader.ReadApplicationSetting(SolutionDirectoryPathConfigurationKeyName);
            var solutionsFolder = this.pathResolverFactory.Create(this.environmentFolder, CustomShortcuts.Empty).Resolve(configuredPath).ResolvedPath.AsAbsoluteFolderPath;
            // For example, a resolved folder C:\Solutions, solution id S1 and project id P2 give
            // C:\Solutions\S1\P2.
            var projectFolder = new AbsoluteFolderPath(Path.Combine(solutionsFolder, solutionAndProject.SolutionId, solutionAndProject.ProjectId));
            // With no *.owp in the folder, a FileNotFoundException naming the folder is thrown,
            // and Load turns it into an Error event.
            return this.fileSystem.GetFilesOf(projectFolder, SolutionFilePattern).FirstOrDefault()
                ?? throw new FileNotFoundException("There is no solution file (" + SolutionFilePattern + ") in `" + projectFolder + "`.");
        }

        private void OnSolutionLoaded(InstructionMetadata instructionMetadata, IInstructionProcessingEvent solutionLoadedEvent)
        {
            if (instructionMetadata != null)
            {
                // The sender is null; subscribers get the order and instruction from the event
                // arguments.
                this.SolutionLoaded(null, new InstructionProcessingEventArgs(instructionMetadata, solutionLoadedEvent));
            }
        }
    }
}
