/*
 * Groups output targets by view, creating a view's list with its first target. Views therefore
 * holds only views that have a target, and each list keeps targets in the order they were added,
 * duplicates included.
 */
using System.Collections.Generic;
using Melrotra.Documents.Views;

namespace Melrotra.Documents.Instruction.OutputInstructions
{
  public class OutputStatements : IOutputStatements
  {
    private readonly Dictionary<View, List<OutputTarget>> targetsPerView;

    public OutputStatements()
    {
      targetsPerView = new Dictionary<View, List<OutputTarget>>();
    }

    public IEnumerable<View> Views
    {
      get { return targetsPerView.Keys; }
    }

    public IEnumerable<OutputTarget> GetOutputTargets(View view)
    {
      // An unknown view throws KeyNotFoundException from the dictionary indexer instead of giving
      // an empty sequence.
      return targetsPerView[view];
    }

    public void AddOutputTargetForView(View view, OutputTarget outputTarget)
    {
      if (!targetsPerView.ContainsKey(view))
      {
        targetsPerView.Add(view, new List<OutputTarget>());
      }
      targetsPerView[view].Add(outputTarget);
    }
  }
}
