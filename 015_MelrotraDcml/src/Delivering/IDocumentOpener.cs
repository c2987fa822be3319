using Appccelerate.IO;

namespace Melrotra.Dcml.Delivering
{
    /// <summary>
    /// Opens a file
    /// </summary>
    public interface IDocumentOpener
    {
        /// <summary>
        /// Open the given <paramref name="filePath"/>
        /// </summary>
        /// <param name="filePath">The file path to open</param>
        void Open(AbsoluteFilePath filePath);
    }
}
