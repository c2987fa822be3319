/*
 * Parser contract: a Dependencies rank that orders runs, and Parse returning the part.
 */
using System.Xml.Linq;

namespace Melrotra.Solutions.SolutionParts
{
    public interface ISolutionPartParser
    {
        int Dependencies { get; }
        object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType);
    }
}
