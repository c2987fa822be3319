/*
 * Identifies an endpoint by its name alone, and the name also serves as its label.
 */
namespace Melrotra.Documents.DataEndpoints
{
    public class NameDataEndpointIdentifier : DataEndpointIdentifier
    {
        public NameDataEndpointIdentifier(string name)
        {
            Name = name;
        }

        public virtual string Name { get; private set; }

        public override string Label => Name;

        /// <summary>
        /// Returns false for null or for any identifier that is not a name identifier. Otherwise it
        /// compares names ordinally, so "Title" and "title" are unequal.
        /// </summary>
        public override bool Equals(DataEndpointIdentifier other)
        {
            var otherAsNameDataEndpointIdentifier = other as NameDataEndpointIdentifier;
            return otherAsNameDataEndpointIdentifier != null
                && Name == otherAsNameDataEndpointIdentifier.Name;
        }
    }
}
