/*
 * Output statements, which list the views and the output targets for each view.
 */
using System.Collections.Generic;
using Melrotra.Documents.Views;

namespace Melrotra.Documents.Instruction.OutputInstructions
{
    public interface IOutputStatements
    {
        IEnumerable<View> Views { get; }
        IEnumerable<OutputTarget> GetOutputTargets(View view);
    }
}
