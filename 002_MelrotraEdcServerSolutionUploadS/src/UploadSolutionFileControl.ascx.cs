/*
 * Handles zip uploads through AjaxControlToolkit's AjaxFileUpload and shows the outcome. On first
 * load it clears the client-side file type filter for Chrome. The upload-complete handler checks
 * the extension, takes the file contents, passes them to the injected ISolutionUpdater and stores
 * an UploadResult in session under "uploadResult". It deletes the temporary upload data on every
 * path. Loads of the update panel render any stored result, but only postback loads clear it by
 * ending the session.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web.UI;
using AjaxControlToolkit;
using Melrotra.EdcServer.SolutionUploadService.SolutionUpload;
using Melrotra.Logging;
using Ninject;
using Appccelerate.IO.Access;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class UploadSolutionFileControl : UserControl
    {
        /// <summary>
        /// Same session key as UploadSolutionFileAsyncControl; null means no upload has finished.
        /// </summary>
        private UploadResult CachedUploadResult
        {
            get
            {
                return (UploadResult)this.Session["uploadResult"];
            }
            set
            {
                this.Session["uploadResult"] = value;
            }
        }

        private ISolutionUpdater solutionUpdater;

        private IPath path;

        private ILogger logger;

        [Inject]
        public virtual void Initialize(ISolutionUpdater solutionUpdater, IPath path, ILogger logger)
        {
            this.solutionUpdater = solutionUpdater;
            this.path = path;
            this.logger = logger;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            logger.Trace("PageLoad of UploadSolutionFileControl");

            if (!this.Page.IsPostBack)
            {
                this.DisableFileTypeFilterForChromeBrowser();
            }
        }

        protected void UpdatePanelAttachments_Load(object sender, EventArgs e)
        {
            logger.Trace("UpdatePanelAttachemts_Load of UploadSolutionFileControl");

            if (CachedUploadResult == null)
            {                
                return;
            }

            DisplayUploadResult();

            // On a non-postback load the result is shown but stays in session, so it is shown
            // again on later loads until a postback clears it.
            if (IsPostBack)
            {
                ClearCachedUploadResult();
            }
        }

        protected void AjaxFileUpload_OnUploadComplete(object sender, AjaxFileUploadEventArgs e)
        {
            logger.Trace("OnUploadComplete with file `" + e.FileName + "`.");
          
            string uploadSolutionFileShortName = path.GetFileName(e.FileName);
            
            // Case-insensitive ".zip" suffix check, as in the async control; a rejected file
            // stores the full client name.
            if (!uploadSolutionFileShortName.ToLower().EndsWith(".zip"))
            {                
                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(e.FileName, "Only zip-files are allowed for upload.");
                // The temporary data must be deleted here, because this return skips the try block
                // and its finally.
                e.DeleteTemporaryData();
                return;
            }

            try
            {
                logger.Trace("Redirecting uploaded file to EDC Windows Service.");

                // GetContents returns the whole upload as one byte array.
                var newSolutionContent = e.GetContents();
                
                logger.Trace("Extracting `" + newSolutionContent.Length.ToString() + "` Bytes.");

                var result = solutionUpdater.Update(newSolutionContent);
                logger.Trace("Execution completed.");                               
               
                CachedUploadResult = new UploadResult(uploadSolutionFileShortName, result.Successful, result.PerformedProcessingSteps, result.ErrorMessage);
            }
            catch (UploadSolutionException ex)
            {
                // Both catches log the exception and store a failed result with its message;
                // nothing is rethrown.
                logger.Debug(ex, "Error while uploading file.");

                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(uploadSolutionFileShortName, ex.Message);
            }
            catch (Exception ex)
            {
                logger.Debug(ex, "Error while uploading file.");

                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(uploadSolutionFileShortName, ex.Message);
            }
            finally
            {
                // Runs after success and after any caught failure, so the temporary upload data
                // does not outlive the request.
                e.DeleteTemporaryData();
            }            
        }

        private void DisableFileTypeFilterForChromeBrowser()
        {
            if (IsChromeBrowser())
            {
                // An empty AllowedFileTypes lifts the client-side filter, while the server-side
                // ".zip" check still rejects other files.
                ajaxFileUpload.AllowedFileTypes = string.Empty;
            }
        }

        private void DisplayUploadResult()
        {
            var uploadResult = CachedUploadResult;

            // Steps are shown for both outcomes; failures raised as exceptions have no steps.
            DisplayPerformedProcessingSteps(uploadResult);

            if (!uploadResult.Successful)
            {
                DisplayUploadErrorMessage(uploadResult.ErrorMessage);
            }
            else
            {
                var successMessage = string.Format(CultureInfo.CurrentUICulture, "Upload of the solution `{0}` was successful.", uploadResult.FileName);
                DisplayUploadSuccessful(successMessage);
            }

            // Swaps the upload form for the completion panel.
            this.plUploadCompleted.Visible = true;
            this.plFileUpload.Visible = false;
        }

        private void DisplayUploadErrorMessage(string errorMessage)
        {   
            this.divError.Style["display"] = "block";            
            this.lblError.Text = errorMessage;
        }

        private void DisplayUploadSuccessful(string message)
        {   
            this.divSucessful.Style["display"] = "block";
            this.lblUploadSuccessful.Text = message;
        }

        private void DisplayPerformedProcessingSteps(UploadResult uploadResult)
        {   
            plExecutionLog.Visible = true;
                
            var performedProcessingSteps = uploadResult.PerformedProcessingSteps;
            
            var executionStepsBuilder = new StringBuilder();

            foreach (var step in performedProcessingSteps)
            {
                // Each step ends with a <br /> in the label's HTML, e.g. steps "A" and "B" give
                // "A<br />B<br />".
                executionStepsBuilder.Append(step).Append("<br />");
            }

            this.lblPerformedProcessingSteps.Text = executionStepsBuilder.ToString();
        }

        private void ClearCachedUploadResult()
        {
            // Clears all session values and abandons the session, not only the cached result.
            Session.Clear();
            Session.Abandon();
        }

        private bool IsChromeBrowser()
        {
            // Matches any browser name containing "chrome", regardless of case.
            return Request.Browser.Browser.ToLower().Contains("chrome");
        }
    }
}
