using System.Windows.Controls;

namespace Melrotra.SmartTemplateUpdater.OpenSolution
{
    public partial class OpenSolutionView : UserControl
    {
        public OpenSolutionView()
        {
            InitializeComponent();

            // Shown once the shell and all its view models are built.
            Loaded += (sender, args) => ((OpenSolutionViewModel)DataContext).Initialize();
        }
    }
}
