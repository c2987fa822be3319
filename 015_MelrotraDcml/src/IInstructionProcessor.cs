using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml
{
    /// <summary>
    /// Processes an instruction
    /// </summary>
    public interface IInstructionProcessor
    {
        /// <summary>
        /// Processes the instruction.
        /// </summary>
        /// <param name="statementElements">The statement elements of the instruction</param>
        void Process(IEnumerable<XElement> statementElements);
    }
}
