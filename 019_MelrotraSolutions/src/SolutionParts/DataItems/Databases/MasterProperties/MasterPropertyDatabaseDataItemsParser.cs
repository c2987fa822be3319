/*
 * Finds the database data item named DocumentProperty, loads the master property source
 * definitions from its file, and maps each definition to the database item whose UId equals the
 * definition's source. Each match becomes a MasterPropertyDatabaseDataItem carrying the property
 * name, that source and the matched file path. Unmatched sources are logged as warnings and
 * skipped. The parser depends on database data items, which it resolves at the start of Parse.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.Logging;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;

namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties
{
    public class MasterPropertyDatabaseDataItemsParser : DataItemParser,
                                                         ISolutionPartParser<IMasterPropertyDatabaseDataItems>
    {
        public const string MasterPropertySourceDefinitionDataItemIdName = "DocumentProperty";
        private readonly SolutionContainerDependency<IDatabaseDataItems> databaseDataItems;

        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;
        private readonly ILogger logger;

        public MasterPropertyDatabaseDataItemsParser(
            SolutionContainerDependency<IDatabaseDataItems> databaseDataItems,
            IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader,
            ILogger logger)
        {
            this.databaseDataItems = databaseDataItems;
            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;
            this.logger = logger;
        }

        #region Implementation of ISolutionPartParser<IMasterPropertyDatabaseDataItems>

        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnDatabaseDataItems; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            // The items are copied to a list once because that list is searched by name here and
            // by UId for every definition below.
            List<DatabaseDataItem> databases = databaseDataItems.Resolve().Databases.ToList();
            // More than one item named DocumentProperty makes SingleOrDefault throw rather than
            // pick one.
            DatabaseDataItem masterPropertiesDefinitionDatabase =
                databases.SingleOrDefault(x => x.Name == MasterPropertySourceDefinitionDataItemIdName);

            if (masterPropertiesDefinitionDatabase == null)
            {
                logger.LogDataItemForMasterPropertySourceDefinitionNotFound();

                // Without the definition item there is nothing to load, so an empty collection is
                // returned instead of null.
                return new MasterPropertyDatabaseDataItems();
            }

            var masterPropertiesDataItems = new MasterPropertyDatabaseDataItems();

            foreach (
                MasterPropertySourceDefinition masterPropertySourceDefinition in
                    this.masterPropertySourceDefinitionLoader.Load(masterPropertiesDefinitionDatabase.AbsoluteFilePath))
            {
                // The loader has already cut Source to the text after its last dot, so it is
                // compared to the bare UId. A UId that appears twice among the items makes this
                // throw.
                DatabaseDataItem masterPropertyDatabaseDataItem =
                    databases.SingleOrDefault(x => x.UId == masterPropertySourceDefinition.Source);

                if (masterPropertyDatabaseDataItem == null)
                {
                    logger.LogDatabaseDataItemNotFound(masterPropertySourceDefinition.Source);
                }
                else
                {
                    masterPropertiesDataItems.ModifiableMasterPropertyDatabases.Add(
                        new MasterPropertyDatabaseDataItem(
                            masterPropertySourceDefinition.Name,
                            masterPropertySourceDefinition.Source,
                            masterPropertyDatabaseDataItem.AbsoluteFilePath));
                }
            }

            return masterPropertiesDataItems; // readonly result
        }

        #endregion
    }
}
