namespace Melrotra.Solutions.SolutionParts
{
    /// <summary>
    /// The parser of the solution part T; SolutionFileParser asks for one per container property.
    /// </summary>
    public interface ISolutionPartParser<T> : ISolutionPartParser
    {
    }
}
