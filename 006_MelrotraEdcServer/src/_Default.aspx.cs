/*
 * Code-behind for the status page. Ninject injects version information and a log-file locator
 * through Initialize, and Page_Load then writes the product version and the log file path into the
 * page's labels. Page_Load relies on Initialize having run first, since both fields are set only
 * there.
 */
using System;
using Ninject;
using Ninject.Web;
using Ninject.Extensions.AssemblyVersionInformation;
using Melrotra.EdcServer.Common;

namespace Melrotra.EdcServer
{
    /// <summary>
    /// This web page displays information about the "edc server" service.
    /// </summary>
    public partial class _Default : PageBase
    {
        private const string FontStyleStyleName = "font-style";
        
        private VersionInformation version;
        private LogFileLocator logFileLocator;

        [Inject]
        public virtual void Initialize(VersionInformation versionInformation, LogFileLocator logFileLocator)
        {
            version = versionInformation;
            this.logFileLocator = logFileLocator;
        }

        /// <summary>
        /// Handles the loading the web page.
        /// </summary>
        /// <param name="sender">A reference to the event initiator.</param>
        /// <param name="e">The event.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            DisplayVersion();
            DisplayLogFilename();
        }

        private void DisplayVersion()
        {
            lblVersion.Text = version.ProductVersion;
        }

        private void DisplayLogFilename()
        {
            string absoluteLogFileName = logFileLocator.RetrieveAbsoluteLogFilePath();
            // A null or empty path shows the placeholder text in italics, and a configured path is
            // shown in normal style; both branches set the style explicitly, so neither depends on
            // the label's markup default.
            if (!String.IsNullOrEmpty(absoluteLogFileName))
            {
                absoluteLogFilePathLabel.Text = absoluteLogFileName;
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
