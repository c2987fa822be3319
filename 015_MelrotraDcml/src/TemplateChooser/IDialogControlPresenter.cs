using System.Windows.Controls;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// A presenter that has a <see cref="UserControl"/>
    /// </summary>
    public interface IDialogControlPresenter : IPresenter
    {
        /// <summary>
        /// Gets the UserControl as the view.
        /// </summary>
        /// <value>
        /// The view that is a UserControl.
        /// </value>
        UserControl ViewAsUserControl { get; }
    }
}
