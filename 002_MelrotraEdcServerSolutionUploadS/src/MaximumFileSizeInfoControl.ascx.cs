/*
 * User control that shows the configured upload limit. Ninject injects an IWebConfigurationReader,
 * and only the first, non-postback load reads the limit and writes it to the label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ninject;
using System.Globalization;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class MaximumFileSizeInfoControl : UserControl
    {   
        private IWebConfigurationReader webConfigurationReader;

        [Inject]
        public virtual void Initialize(IWebConfigurationReader webConfigurationReader)
        {
            this.webConfigurationReader = webConfigurationReader;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks the label is not updated and keeps its earlier text.
            if (this.Page.IsPostBack)
            {
                return;
            }

            DisplayMaximumUploadFileSize();
        }

        private void DisplayMaximumUploadFileSize()
        {
            float maximumFileUploadSize = this.webConfigurationReader.RetrieveMaximumUploadFileSizeFromConfigurationInMegaBytes();

            // Formatted with the UI culture, so a limit of 4 shows as "4 MB".
            lblMaxFileUploadSize.Text = String.Format(CultureInfo.CurrentUICulture, "{0} MB", maximumFileUploadSize);
        }
    }
}
