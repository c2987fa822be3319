/*
 * Wraps one arbitrary object as instruction metadata, set only at construction.
 */
namespace Melrotra.Documents
{
    public class InstructionMetadata
    {
        public InstructionMetadata(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }
}
