namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class SimpleUpload
    {
        protected global::Melrotra.EdcServer.SolutionUploadService.MaximumFileSizeInfoControl MaximumFileSizeInfoControl;

        protected global::Melrotra.EdcServer.SolutionUploadService.UploadSolutionFileAsyncControl UploadSolutionFileAsyncControl;
    }
}
