/*
 * Pairs arbitrary data with an optional custom id; Ignored is one shared instance with null data
 * and an id left not set.
 */
namespace Melrotra.Documents
{
    public class StatementMetadata
    {
        public static readonly StatementMetadata Ignored = new StatementMetadata(data: null, customId: Optional<string>.CreateNotSet());

        public StatementMetadata(object data, Optional<string> customId)
        {
            Data = data;
            CustomId = customId;
        }

        public Optional<string> CustomId { get; private set; }

        public object Data { get; private set; }
    }
}
