/*
 * Descriptor with a name and the argument counts that each signature accepts.
 */
using System.Collections.Generic;

namespace Melrotra.Functions.DcmlFunctions
{
    public interface IDcmlFunctionDescriptor : IDescriptor
    {
        string Name { get; }

        IEnumerable<int> ParametersPerSignature { get; }
    }
}
