/*
 * User control that shows where the log file is written. Ninject passes a LogFileLocator into
 * Initialize, and on each page load, postbacks included, the control asks it for the absolute log
 * path and puts that path in the label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Melrotra.EdcServer.Common;
using Ninject;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class DiagnosticsInfoControl : UserControl
    {   
        private const string FontStyleStyleName = "font-style";

        private LogFileLocator logFileLocator;

        [Inject]
        public virtual void Initialize(LogFileLocator logFileLocator)
        {
            this.logFileLocator = logFileLocator;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            DisplayLogFilename();
        }

        private void DisplayLogFilename()
        {
            string logFilename = this.logFileLocator.RetrieveAbsoluteLogFilePath();

            // A null or empty path means no log file is configured, so an italic placeholder is
            // shown instead of a path.
            if (!String.IsNullOrEmpty(logFilename))
            {
                absoluteLogFilePathLabel.Text = logFilename;
                absoluteLogFilePathLabel.Style[FontStyleStyleName] = "normal";
            }
            else
            {
                absoluteLogFilePathLabel.Text = "'log file not configured'";
                absoluteLogFilePathLabel.Style[FontStyleStyleName] = "italic";
            }
        }
    }
}
