namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class SolutionUploadMasterPage
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder masterHead;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager scriptManager;

        protected global::System.Web.UI.WebControls.Label lblVersion;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainContent;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
