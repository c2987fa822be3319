/*
 * Gathers solution roots in the order they are added, keeping duplicates, and exposes them
 * read-only to consumers such as the view definition parser.
 */
using System.Collections.Generic;
namespace Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots
{
    public class SolutionRootDataItems : ISolutionRootDataItems
    {
        private readonly List<SolutionRootDataItem> solutionRoots = new List<SolutionRootDataItem>();
        
        
        public IReadOnlyCollection<SolutionRootDataItem> SolutionRoots => solutionRoots;


        public void AddSolutionRoot(SolutionRootDataItem solutionRoot)
        {
            solutionRoots.Add(solutionRoot);
        }
    }
}
