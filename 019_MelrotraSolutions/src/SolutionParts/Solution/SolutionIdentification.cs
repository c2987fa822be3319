/*
 * Holds the solution's id, taken from the IDName child of the root.
 */
namespace Melrotra.Solutions.SolutionParts.Solution
{
    public class SolutionIdentification : ISolutionIdentification
    {
        public string Id { get; set; }
    }
}
