namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Used to control the view using the supervising controller architecture.
    /// The view contains no code, only a presenter that contains all the presentation logic.
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// Shows the view passed through the IView
        /// </summary>
        void Show();

        /// <summary>
        /// Saves the current values to the view status.
        /// </summary>
        void Save();
    }
}
