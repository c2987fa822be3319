namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class DiagnosticsInfoControl
    {
        protected global::System.Web.UI.WebControls.Label absoluteLogFilePathLabel;
    }
}
