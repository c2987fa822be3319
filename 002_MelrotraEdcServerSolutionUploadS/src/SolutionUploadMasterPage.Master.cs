/*
 * Master page that shows the product version. Ninject injects VersionInformation through
 * Initialize, and the first, non-postback load writes its ProductVersion to the version label.
 */
using System;
using Ninject;
using Ninject.Extensions.AssemblyVersionInformation;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class SolutionUploadMasterPage : System.Web.UI.MasterPage
    {
        private VersionInformation versionInformation;

        [Inject]
        public virtual void Initialize(VersionInformation versionInformation)
        {
            this.versionInformation = versionInformation;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the update, so the label keeps its earlier text.
            if (this.Page.IsPostBack)
            {
                return;
            }

            DisplayVersion();
        }

        private void DisplayVersion()
        {
            this.lblVersion.Text = this.versionInformation.ProductVersion;
        }
    }
}
