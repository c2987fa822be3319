namespace Melrotra.Dcml.Delivering
{
    /// <summary>
    /// Performs an action after an output strategy has been completed
    /// </summary>
    public interface IPostOutputStrategy
    {
        /// <summary>
        /// Opens the temporary file
        /// </summary>
        /// <param name="filePath">The path of the temporary file</param>
        bool OpenTemporaryFile(string filePath);
    }
}
