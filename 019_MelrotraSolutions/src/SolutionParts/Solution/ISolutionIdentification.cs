/*
 * Exposes the solution's identifier string.
 */
namespace Melrotra.Solutions.SolutionParts.Solution
{
    public interface ISolutionIdentification
    {
        string Id { get; }
    }
}
