using Appccelerate.IO;
using Melrotra.IO;

namespace Melrotra.Dcml.TemporaryFile.Saving
{
    /// <summary>
    ///     Saves a file to the temporary output directory
    /// </summary>
    public interface ITemporaryFileSaver
    {
        /// <summary>
        ///     Saves the given file into the temporary output directory.
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="file">The file to save</param>
        /// <returns>The full path of the saved file</returns>
        AbsoluteFilePath Save(string fileName, File file);
    }
}
