/*
 * Identifies a master property endpoint by name and field.
 */
namespace Melrotra.Documents.DataEndpoints.MasterProperties.Mapping
{
    public class MasterPropertyDataEndpointIdentifier : DataEndpointIdentifier
    {
        public MasterPropertyDataEndpointIdentifier(string name, string field)
        {
            Name = name;
            Field = field;
        }

        public virtual string Name { get; private set; }

        public virtual string Field { get; private set; }

        /// <summary>
        /// Label shows only the name, so two identifiers that differ only in Field share a label.
        /// </summary>
        public override string Label => Name;

        public override bool Equals(DataEndpointIdentifier other)
        {
            // Equality needs the same identifier type and ordinal, case-sensitive matches of both
            // Name and Field.
            return other is MasterPropertyDataEndpointIdentifier masterPropertyDataEndpointIdentifier &&
                   Name == masterPropertyDataEndpointIdentifier.Name &&
                   Field == masterPropertyDataEndpointIdentifier.Field;
        }
    }
}
