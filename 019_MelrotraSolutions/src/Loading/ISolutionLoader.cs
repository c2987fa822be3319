/*
 * Contract for filling a given SolutionContainer from a solution file at a location.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.Loading
{
    public interface ISolutionLoader
    {
        void Load(AbsoluteFilePath path, string location, SolutionContainer solutionContainer);
    }
}
