/*
 * Base for all conditional mappings. It carries the sequence number that sets execution order and
 * the match test that merging uses to replace existing mappings.
 */
namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public abstract class ConditionalMapping
    {
        public abstract bool MatchesForMerge(ConditionalMapping other);

        protected ConditionalMapping(int sequenceNumber)
        {
            SequenceNumber = sequenceNumber;
        }

        public virtual int SequenceNumber { get; private set; }

        /// <summary>
        /// Used while merging, so a replacing mapping takes over the slot of the mapping it
        /// replaces.
        /// </summary>
        public virtual void OverwriteSequenceNumber(int newSequenceNumber)
        {
            SequenceNumber = newSequenceNumber;
        }
    }
}
