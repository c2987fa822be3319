using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData;
using Melrotra.IO.PathResolving;

namespace Melrotra.Dcml.InstructionPreprocessing
{
    /// <summary>
    /// Preprocesses the instruction.
    /// </summary>
    public interface IInstructionPreprocessor
    {
        /// <summary>
        /// Preprocesses the instruction.
        /// </summary>
        /// <param name="instruction">The instruction to preprocess.</param>
        /// <returns>The preprocessed instruction.</returns>
        PreprocessedInstruction Preprocess(string instruction);
    }

    /// <summary>
    /// Chooses the preprocessor per instruction dialect: DCML needs folder, shortcut and ADO
    /// context, OSC needs none.
    /// </summary>
    public interface IInstructionPreprocessorFactory
    {
        /// <summary>
        /// The connection is passed in so data functions query through it rather than opening their
        /// own.
        /// </summary>
        IInstructionPreprocessor GetDcmlPreprocessor(IEnvironmentFolder environmentFolder, CustomShortcuts customShortcuts, IAdoConnection adoConnection);
        /// <summary>
        /// Takes no arguments, so the OSC preprocessor cannot resolve environment paths or run ADO
        /// queries.
        /// </summary>
        IInstructionPreprocessor GetOscPreprocessor();
    }
}
