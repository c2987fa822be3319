/*
 * Reads the solution id from the IDName child directly under the solution root. When that child is
 * absent, it throws SolutionException with SolutionIdMissingMessage, so a solution without an id
 * cannot be loaded.
 */
using System.Xml.Linq;

namespace Melrotra.Solutions.SolutionParts.Solution
{
    public class SolutionIdentificationParser : ISolutionPartParser<ISolutionIdentification>
    {
        public const string SolutionIdMissingMessage = "Solution Id is missing";

        public int Dependencies
        {
            get { return ParsingDependencies.None; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var idNameElement = solutionFileDocument.Root.OptimisticDereference(x => x.Element("IDName"));
            return idNameElement == null ?
                throw new SolutionException(SolutionIdMissingMessage) :
                new SolutionIdentification { Id = idNameElement.Value };
        }
    }
}
