namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class MaximumFileSizeInfoControl
    {
        protected global::System.Web.UI.WebControls.Label lblMaxFileUploadSize;
    }
}
