namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.Replacing
{
    /// <summary>
    /// Replaces data functions in a string
    /// </summary>
    public interface IDataFunctionReplacer
    {
        /// <summary>
        /// Replaces data functions in the given <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The string to replace data functions in.</param>
        /// <returns>The string with all data functions replaced.</returns>
        string ReplaceIn(string text);
    }
}
