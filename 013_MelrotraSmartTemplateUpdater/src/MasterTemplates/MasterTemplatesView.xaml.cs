namespace Melrotra.SmartTemplateUpdater.MasterTemplates
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MasterTemplatesView
    /// </summary>
    public partial class MasterTemplatesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MasterTemplatesView"/> class.
        /// </summary>
        public MasterTemplatesView()
        {
            this.InitializeComponent();
        }
    }
}
