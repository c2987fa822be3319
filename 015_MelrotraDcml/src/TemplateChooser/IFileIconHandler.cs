using System.Drawing;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Retrieves the icon for a file.
    /// </summary>
    public interface IFileIconHandler
    {
        /// <summary>
        /// Gets the icon from file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="getSmallIcon">if set to <c>true</c> get a small icon.</param>
        /// <returns>The icon for the given file.</returns>
        Icon GetIconFromFile(string filename, bool getSmallIcon);

        /// <summary>
        /// Gets the icon from directory.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="getSmallIcon">if set to <c>true</c> get a small icon.</param>
        /// <returns>The icon for the given folder.</returns>
        Icon GetIconFromDirectory(string path, bool getSmallIcon);
    }
}
