/*
 * Process exit codes: 0 after a completed run, 1 after a failure.
 */
namespace Melrotra.DcmlTransformer
{
    public enum WorkState
    {
        Done = 0,
        Error = 1
    }
}
