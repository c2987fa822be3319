namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing
{
    /// <summary>
    /// Creates an <see cref="IInstructionFunctionReplacer"/>
    /// </summary>
    public interface IInstructionFunctionReplacerFactory
    {
        /// <summary>
        /// Creates the <see cref="IInstructionFunctionReplacer"/>.
        /// <param name="dcmlData">The data.</param>
        /// </summary>
        /// <returns> The created <see cref="IInstructionFunctionReplacer"/>.</returns>
        IInstructionFunctionReplacer CreateInstructionFunctionReplacer(DcmlData dcmlData);
    }
}
