/*
 * Function descriptor with a name, alternative names, and the argument counts each signature
 * accepts.
 */
using System.Collections.Generic;

namespace Melrotra.Functions
{
    public interface IFunctionDescriptor : IDescriptor
    {
        string Name { get; }

        IEnumerable<string> Aliases { get; }

        IEnumerable<int> ParametersPerSignature { get; }
    }
}
