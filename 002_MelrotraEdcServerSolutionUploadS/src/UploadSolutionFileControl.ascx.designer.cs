namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class UploadSolutionFileControl
    {
        protected global::System.Web.UI.WebControls.Panel plFileUpload;

        protected global::System.Web.UI.UpdatePanel updatePanelAttachments;

        protected global::AjaxControlToolkit.AjaxFileUpload ajaxFileUpload;

        protected global::System.Web.UI.WebControls.Image imgWait;

        protected global::System.Web.UI.WebControls.Panel plUploadCompleted;

        protected global::System.Web.UI.WebControls.Panel plExecutionLog;

        protected global::System.Web.UI.WebControls.Label lblPerformedProcessingSteps;

        protected global::Melrotra.EdcServer.SolutionUploadService.DiagnosticsInfoControl DiagnosticsInfoControl1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divError;

        protected global::System.Web.UI.WebControls.Label lblError;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSucessful;

        protected global::System.Web.UI.WebControls.Label lblUploadSuccessful;
    }
}
