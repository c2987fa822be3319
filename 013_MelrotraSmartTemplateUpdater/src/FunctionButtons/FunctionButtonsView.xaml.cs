namespace Melrotra.SmartTemplateUpdater.FunctionButtons
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FunctionButtonsView.xaml
    /// </summary>
    public partial class FunctionButtonsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionButtonsView"/> class.
        /// </summary>
        public FunctionButtonsView()
        {
            // Builds the controls declared in the XAML; the view carries no logic of its own.
            this.InitializeComponent();
        }
    }
}
