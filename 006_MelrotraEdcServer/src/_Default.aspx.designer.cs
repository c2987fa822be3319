namespace Melrotra.EdcServer
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblVersion;

        protected global::System.Web.UI.WebControls.Label absoluteLogFilePathLabel;
    }
}
