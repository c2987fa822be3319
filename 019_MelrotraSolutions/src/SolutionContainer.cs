namespace Melrotra.Solutions
{
    /// <summary>
    /// Empty marker class; the shown parsers neither reference nor construct it.
    /// </summary>
    public class SolutionContainer
    {
    }
}
