/*
 * Holds a document's conditional mappings in a list and merges incoming mappings into it. A merge
 * removes every existing mapping that the incoming one matches and then adds the incoming mapping
 * with a sequence number derived from those it replaced.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Documents.DataEndpoints.Mappings
{
    public class DataEndpointMappings : IDataEndpointMappings
    {
        private readonly List<ConditionalMapping> mappings;

        public DataEndpointMappings(IEnumerable<ConditionalMapping> conditionalMappings)
        {
            // The input is copied into a private list, so later merges do not affect the caller's
            // sequence.
            this.mappings =
                    conditionalMappings
                        .ToList();
        }

        /// <summary>
        /// Exposes the live list. Enumerating it while MergeMappings runs would see it change.
        /// </summary>
        public IEnumerable<ConditionalMapping> ConditionalMappings { get { return this.mappings; } }

        public void MergeMappings(IReadOnlyCollection<ConditionalMapping> mappingsToMerge)
        {
            foreach (var mapping in mappingsToMerge)
            {
                // Incoming mappings added earlier in the same call are already in the list, so
                // later incoming mappings can match and replace them.
                var matches = mappings.Where(m => m.MatchesForMerge(mapping)).ToList();

                foreach(var match in matches)
                {
                    mappings.Remove(match);
                }

                // The incoming mapping object itself is mutated before it is added.
                mapping.OverwriteSequenceNumber(DetermineSequenceNumber(matches));
                mappings.Add(mapping);
            }
        }

        /// <summary>
        /// Runs after the matches have been removed. With numbers 0, 1 and 2, a mapping that
        /// replaces 1 gets 1; a mapping with no match gets 2 + 1 = 3; and an empty list yields 0.
        /// </summary>
        private int DetermineSequenceNumber(List<ConditionalMapping> matches)
        {
            if (matches.Any())
            {
                return matches.Min(x => x.SequenceNumber);
            }

            if (!mappings.Any())
            {
                return 0;
            }

            return mappings.Max(x => x.SequenceNumber) + 1;
        }
    }
}
