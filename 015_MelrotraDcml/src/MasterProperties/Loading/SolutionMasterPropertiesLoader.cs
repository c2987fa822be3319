/*
 * Loads a solution's master property sources. For each master property database item, it reads the
 * property data and the translated field values from the item's source file and wraps them with
 * the item's name and UId. An item whose UId matches a source already loaded only adds its name to
 * that source and loads nothing. Each item raises an event on the instruction processing topic: Ok
 * when it is loaded or merged, and Warning when its file is missing, which is also logged and
 * skipped.
 */
using Appccelerate.EventBroker;
using Melrotra.Documents;
using Melrotra.Documents.MasterProperties;
using Melrotra.Dcml.Reporting;
using Melrotra.IO;
using Melrotra.Logging;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Dcml.MasterProperties.Loading
{
    public class SolutionMasterPropertiesLoader
    {
        private readonly MasterPropertySourceLoader masterPropertySourceLoader;
        private readonly TranslatedMasterPropertyFieldSourceLoader translatedMasterPropertyFieldSourceLoader;
        private readonly RuntimeContainerDependency<IMasterPropertyDatabaseDataItems> masterPropertyDatabaseDataItems;
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;


        /// <summary>
        /// The event is published through the event broker topic. The empty default handler lets it
        /// be raised with no null check even when nobody subscribes.
        /// </summary>
        [EventPublication("topic://InstructionProcessingEventOccurred")]
        public virtual event System.EventHandler<InstructionProcessingEventArgs> MasterPropertiesLoaded = (_, __) => { };

        public SolutionMasterPropertiesLoader(
            MasterPropertySourceLoader masterPropertySourceLoader,
            TranslatedMasterPropertyFieldSourceLoader translatedMasterPropertyFieldSourceLoader,
            RuntimeContainerDependency<IMasterPropertyDatabaseDataItems> masterPropertyDatabaseDataItems,
            IFileSystem fileSystem,
            ILogger logger)
        {
            this.masterPropertySourceLoader = masterPropertySourceLoader;
            this.translatedMasterPropertyFieldSourceLoader = translatedMasterPropertyFieldSourceLoader;
            this.masterPropertyDatabaseDataItems = masterPropertyDatabaseDataItems;
            this.fileSystem = fileSystem;
            this.logger = logger;
        }

        /// <summary>
        /// Returns the sources in the order their first loaded item appears, and an empty item list
        /// gives an empty collection. Example: if items A and B share a UId and A's file exists,
        /// the result is one source named A with B's name added, plus two Ok events.
        /// </summary>
        public virtual IReadOnlyCollection<IMasterPropertySourceData> Load(InstructionMetadata metadata)
        {
            var masterPropertySources = new List<MasterPropertySourceData>();

            foreach (var masterPropertyDatabaseDataItem in this.masterPropertyDatabaseDataItems.Value.MasterPropertyDatabases)
            {
                // Matching searches only sources already loaded. So if an earlier item with the
                // same UId had a missing file, this item tries its own file and does not merge.
                var masterPropertyData =
                    masterPropertySources.FirstOrDefault(x => x.SourceId == masterPropertyDatabaseDataItem.UId);
                if (masterPropertyData != null)
                {
                    masterPropertyData.AddIdName(masterPropertyDatabaseDataItem.Name);
                    // Every event raised by this class uses null as the sender.
                    MasterPropertiesLoaded(null, new InstructionProcessingEventArgs(metadata, SolutionMasterPropertiesLoadedProcessingEvent.CreateOk(masterPropertyDatabaseDataItem.Name)));
                }
                else
                {
                    LoadMasterPropertyDatabaseIfExists(metadata, masterPropertyDatabaseDataItem, masterPropertySources);
                }
            }

            return masterPropertySources;
        }

        private void LoadMasterPropertyDatabaseIfExists(InstructionMetadata metadata, MasterPropertyDatabaseDataItem masterPropertyDatabaseDataItem, List<MasterPropertySourceData> masterPropertySources)
        {
            var masterPropertyDatabaseFilePath = masterPropertyDatabaseDataItem.SourceAbsoluteFilePath;
            // Checking existence first means a missing file costs only a log entry and a Warning
            // event, and no source is added.
            if (!this.fileSystem.FileExists(masterPropertyDatabaseFilePath))
            {
                this.logger.LogMasterPropertyDatabaseNotFound(masterPropertyDatabaseFilePath);
                MasterPropertiesLoaded(null, new InstructionProcessingEventArgs(metadata, SolutionMasterPropertiesLoadedProcessingEvent.CreateWarning(masterPropertyDatabaseDataItem.Name)));
                return;
            }

            // Both loaders open the same source file separately.
            var masterPropertySourceData = this.masterPropertySourceLoader.Load(masterPropertyDatabaseDataItem.SourceAbsoluteFilePath);

            var translatedMasterPropertyFields = this.translatedMasterPropertyFieldSourceLoader.Load(masterPropertyDatabaseDataItem.SourceAbsoluteFilePath);

            var masterPropertySource = new MasterPropertySourceData(masterPropertyDatabaseDataItem.Name, masterPropertyDatabaseDataItem.UId, masterPropertySourceData, translatedMasterPropertyFields);
            
            // The source is added to the list before the Ok event is raised.
            masterPropertySources.Add(masterPropertySource);
            MasterPropertiesLoaded(null, new InstructionProcessingEventArgs(metadata, SolutionMasterPropertiesLoadedProcessingEvent.CreateOk(masterPropertyDatabaseDataItem.Name)));
        }
    }
}
