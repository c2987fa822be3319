/*
 * Holds the container being filled, so dependency bindings can read its parsed properties during
 * loading.
 */
namespace Melrotra.Solutions.Loading.PathResolvingDuringLoading
{
    public class SolutionContainerHost
    {
        public SolutionContainer SolutionContainer { get; set; }
    }
}
