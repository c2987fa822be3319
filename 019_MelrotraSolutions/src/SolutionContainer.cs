namespace Melrotra.Solutions
{
    /// <summary>
    /// Empty base class; SolutionFileParser fills each public property of a derived container with its part.
    /// </summary>
    public class SolutionContainer
    {
    }
}
