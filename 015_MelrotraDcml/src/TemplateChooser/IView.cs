using System.Windows.Controls;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Provides a view as a UserControl
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Gets the UserControl that implements this interface.
        /// </summary>
        /// <value>
        /// The UserControl that implements this interface.
        /// </value>
        UserControl AsUserControl { get; }
    }
}
