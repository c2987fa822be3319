/*
 * Holds one row of the master property definition table: the property's IDName, its source cut to
 * the part after the last dot, and its UId.
 */
namespace Melrotra.Solutions.SolutionParts.DataItems.Databases.MasterProperties.SourceDefinitions
{
    public class MasterPropertySourceDefinition
    {
        public MasterPropertySourceDefinition(string masterPropertyName, string masterPropertySource, string masterPropertyUId)
        {
            Name = masterPropertyName;
            Source = masterPropertySource;
            UId = masterPropertyUId;
        }

        public string Name { get; private set; }

        public string Source { get; private set; }

        public string UId { get; private set; }
    }
}
