namespace Melrotra.SmartTemplateUpdater.Messages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MessagesView
    /// </summary>
    public partial class MessagesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesView"/> class.
        /// </summary>
        public MessagesView()
        {
            // Builds the controls declared in the XAML; the view carries no logic of its own.
            this.InitializeComponent();
        }
    }
}
