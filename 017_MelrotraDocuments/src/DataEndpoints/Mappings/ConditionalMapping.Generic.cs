/*
 * A conditional mapping into a data endpoint of one specific type, carrying its condition text,
 * with the sequence number kept by the base class. Two mappings match for merging only when their
 * generic type arguments are the same and their endpoints' identifiers are equal. Their conditions
 * are not compared. A mapping of another endpoint or identifier type never matches, even with an
 * equal identifier.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> : ConditionalMapping
        where TDataEndpoint : DataEndpoint<TDataEndpointIdentifier>
        where TDataEndpointIdentifier : DataEndpointIdentifier
    {
        public ConditionalMapping(TDataEndpoint dataEndpoint, string condition, int sequenceNumber) : base(sequenceNumber)
        {
            DataEndpoint = dataEndpoint;
            Condition = condition;
        }

        public virtual string Condition { get; private set; }
        public virtual TDataEndpoint DataEndpoint { get; private set; }

        /// <summary>
        /// A mapping matches another for a merge when both map into the same data endpoint.
        /// </summary>
        public override bool MatchesForMerge(ConditionalMapping other)
        {
            return other is ConditionalMapping<TDataEndpoint, TDataEndpointIdentifier> otherMapping
                && DataEndpoint.Identifier.Equals(otherMapping.DataEndpoint.Identifier);
        }
    }
}
