namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class Default
    {
        protected global::Melrotra.EdcServer.SolutionUploadService.MaximumFileSizeInfoControl MaximumFileSizeInfoControl;

        protected global::Melrotra.EdcServer.SolutionUploadService.UploadSolutionFileControl UploadSolutionFileControl1;
    }
}
