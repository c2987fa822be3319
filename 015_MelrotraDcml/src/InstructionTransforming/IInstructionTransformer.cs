using System.Xml.Linq;

namespace Melrotra.Dcml.InstructionTransforming
{
    /// <summary>
    /// Transforms one version of an instruction to another
    /// </summary>
    public interface IInstructionTransformer
    {
        /// <summary>
        /// Transforms an instruction
        /// </summary>
        /// <param name="instruction">The instruction to transform</param>
        /// <returns>The transformed instruction</returns>
        XElement Transform(XElement instruction);
    }
}
