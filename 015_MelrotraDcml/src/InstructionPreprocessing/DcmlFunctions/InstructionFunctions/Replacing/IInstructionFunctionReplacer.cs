namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing
{
    /// <summary>
    /// Replaces instructions functions in a string
    /// </summary>
    public interface IInstructionFunctionReplacer
    {
        /// <summary>
        /// Replaces instruction functions in the given <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The string to replace instruction functions in.</param>
        /// <returns>The string with all instruction functions replaced.</returns>
        string ReplaceIn(string text);
    }
}
