using Appccelerate.IO;

namespace Melrotra.Dcml.TemporaryFile.Informing
{
    /// <summary>
    ///     Gets information about the temporary output folder
    /// </summary>
    public interface ITemporaryFileInformer
    {
        /// <summary>
        ///     Gets the temporary output directory.
        /// </summary>
        /// <returns>The full path to the temporary output directory</returns>
        AbsoluteFolderPath GetTemporaryOutputDirectory();
    }
}
