using Caliburn.Micro;
using Melrotra.Dcml.Solutions;
using Microsoft.Win32;

namespace Melrotra.SmartTemplateUpdater.OpenSolution
{
    /// <summary>
    /// Chooses the solution (.owp) whose templates the other views show.
    /// </summary>
    public class OpenSolutionViewModel : PropertyChangedBase
    {
        private readonly OpenSolutionHostModel openSolutionHostModel;
        private readonly ISolutionLocationConfiguration solutionLocationConfiguration;

        /// <summary>
        /// Taking the update host model builds it, and so sets the template commands of
        /// SmartTemplatesHostModel, before the shell builds SmartTemplatesViewModel, which copies them.
        /// </summary>
        public OpenSolutionViewModel(OpenSolutionHostModel openSolutionHostModel, SmartTemplatesUpdateHostModel smartTemplatesUpdateHostModel, ISolutionLocationConfiguration solutionLocationConfiguration)
        {
            this.openSolutionHostModel = openSolutionHostModel;
            this.solutionLocationConfiguration = solutionLocationConfiguration;
        }

        public virtual string SolutionFilePath { get; private set; }

        /// <summary>
        /// Opens the solution of the PrimarySolutionFilePath setting; the view calls it once it is
        /// shown, when every view model listens to the host models.
        /// </summary>
        public virtual void Initialize()
        {
            var primarySolutionLocation = solutionLocationConfiguration.GetSolutionLocation();
            if (primarySolutionLocation.Resolved)
            {
                OpenSolutionFile(primarySolutionLocation.ResolvedPath.ToString());
            }
        }

        public virtual void ChooseSolutionFile()
        {
            var openFileDialog = new OpenFileDialog { Filter = "OWP|*.owp" };
            if (openFileDialog.ShowDialog() == true)
            {
                OpenSolutionFile(openFileDialog.FileName);
            }
        }

        public virtual void OpenSolutionFile(string solutionFilePath)
        {
            SolutionFilePath = solutionFilePath;
            NotifyOfPropertyChange(() => SolutionFilePath);
            openSolutionHostModel.Open(solutionFilePath);
        }
    }
}
