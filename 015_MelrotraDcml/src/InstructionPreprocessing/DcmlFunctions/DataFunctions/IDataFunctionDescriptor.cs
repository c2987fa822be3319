/*
 * Describes a data function by its name and the parameter count of each signature it accepts.
 */
using System.Collections.Generic;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions
{
    public interface IDataFunctionDescriptor : IDescriptor
    {
        string Name { get; }
        /// <summary>
        /// One count per signature, so the values 1 and 3 would mean calls with one or three
        /// parameters.
        /// </summary>
        IEnumerable<int> ParametersPerSignature { get; }
    }
}
