/*
 * Identifier that carries a label for display only, since the label plays no part in equality.
 */
namespace Melrotra.Documents.DataEndpoints
{
    public class EmptyDataEndpointIdentifier : DataEndpointIdentifier
    {
        private readonly string label;

        public EmptyDataEndpointIdentifier(string label)
        {
            this.label = label;
        }

        public override string Label { get { return label; } }

        /// <summary>
        /// Any two instances compare equal whatever their labels, while identifiers of any other
        /// type, or null, never match.
        /// </summary>
        public override bool Equals(DataEndpointIdentifier other)
        {
            return other is EmptyDataEndpointIdentifier;
        }
    }
}
