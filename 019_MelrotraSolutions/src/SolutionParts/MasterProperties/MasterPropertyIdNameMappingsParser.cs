using System.Linq;
using System.Xml.Linq;
using Melrotra.Solutions.SolutionParts.DataItems.Databases;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties;
using Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions;
using Logger = Melrotra.Logging.ILogger;

namespace Melrotra.Solutions.SolutionParts.MasterProperties
{
    /// <summary>
    /// Parses the master property id name mappings.
    /// </summary>
    public class MasterPropertyIdNameMappingsParser : ISolutionPartParser<IMasterPropertyIdNameMappings>
    {
        /// <summary>
        /// Id name of the data item for the master property source definition.
        /// </summary>
        public const string MasterPropertySourceDefinitionDataItemIdName = "DocumentProperty";

        private readonly SolutionContainerDependency<IDatabaseDataItems> databaseDataItems;
        private readonly IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader;
        private readonly Logger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterPropertyIdNameMappingsParser"/> class.
        /// </summary>
        /// <param name="databaseDataItems">The database data items.</param>
        /// <param name="masterPropertySourceDefinitionLoader">The master property source definition loader.</param>
        /// <param name="logger">The logger.</param>
        public MasterPropertyIdNameMappingsParser(
            SolutionContainerDependency<IDatabaseDataItems> databaseDataItems,
            IMasterPropertySourceDefinitionLoader masterPropertySourceDefinitionLoader,
            Logger logger)
        {
            this.databaseDataItems = databaseDataItems;
            this.masterPropertySourceDefinitionLoader = masterPropertySourceDefinitionLoader;
            this.logger = logger;
        }

        /// <summary>
        /// Gets the number of dependencies.
        /// </summary>
        public int Dependencies
        {
            get { return ParsingDependencies.DependsOnDatabaseDataItems; }
        }

        /// <summary>
        /// Parses the specified solution file.
        /// </summary>
        /// <param name="solutionFileDocument">The solution file document.</param>
        /// <param name="solutionLoadPath">The solution load path.</param>
        /// <param name="locationType">Type of the location.</param>
        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            // Looks for the database data item named DocumentProperty; SingleOrDefault throws if
            // two share that name.
            var masterPropertySourceDefinitionDataItem = this.databaseDataItems.Resolve().Databases.SingleOrDefault(x => x.Name == MasterPropertySourceDefinitionDataItemIdName);
            // Absence is logged and gives empty mappings instead of failing the whole solution
            // load.
            if (masterPropertySourceDefinitionDataItem == null)
            {
                this.logger.LogDataItemForMasterPropertySourceDefinitionNotFound();
                return new MasterPropertyIdNameMappings();
            }
            
            var masterPropertyIdNameMappings = new MasterPropertyIdNameMappings();
            var masterPropertySourceDefinitions = this.masterPropertySourceDefinitionLoader.Load(masterPropertySourceDefinitionDataItem.AbsoluteFilePath);
            
            foreach (var masterPropertyDefinition in masterPropertySourceDefinitions)
            {
                // Each definition's UId and Name become one mapping; duplicate UIds are kept as
                // they are.
                masterPropertyIdNameMappings.ModifiableMappings.Add(new MasterPropertyIdNameMapping(masterPropertyDefinition.UId, masterPropertyDefinition.Name));    
            }

            return masterPropertyIdNameMappings;
        }
    }
}
