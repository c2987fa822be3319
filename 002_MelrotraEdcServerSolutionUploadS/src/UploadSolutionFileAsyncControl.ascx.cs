/*
 * Handles zip uploads sent through AjaxControlToolkit's AsyncFileUpload and shows the outcome. The
 * upload-complete handler checks the extension, buffers the file, passes the bytes to the injected
 * ISolutionUpdater and stores an UploadResult in session under "uploadResult". It turns every
 * exception into a failed result. A later load of the update panel renders the stored result,
 * swaps the upload panel for the completion panel and then ends the session.
 * UploadSolutionFileControl uses the same session key.
 */
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Melrotra.EdcServer.SolutionUploadService.SolutionUpload;
using Ninject;
using System.IO;
using AjaxControlToolkit;
using Appccelerate.IO.Access;
using Melrotra.Logging;

namespace Melrotra.EdcServer.SolutionUploadService
{
    public partial class UploadSolutionFileAsyncControl : System.Web.UI.UserControl
    {   
        /// <summary>
        /// Session-backed hand-off between the upload handler and the panel load; null means no
        /// upload has finished in this session.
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
            this.logger = logger;
            this.solutionUpdater = solutionUpdater;
            this.path = path;
        }

        protected void UpdatePanelAttachments_Load(object sender, EventArgs e)
        {      
            this.logger.Trace("PageLoad of UploadSolutionFileAsyncControl");

            if (this.CachedUploadResult == null)
            {      
                return;
            }

            DisplayUploadResult();
            // Clearing after display makes each result appear once, because the next load finds no
            // result.
            ClearCachedUploadResult();
        }

        protected void AsyncFileUpload_OnUploadedComplete(object sender, AjaxControlToolkit.AsyncFileUploadEventArgs e)
        {   
            this.logger.Trace("OnUploadComplete with file `" + e.FileName + "`.");                        
       
            var uploadedSolutionFileShortName = this.path.GetFileName(e.FileName);
           
            // Case-insensitive suffix check: "Solution.ZIP" passes and "solution.zip.txt" fails. A
            // rejected file stores the full client name, not the short one.
            if (!uploadedSolutionFileShortName.ToLower().EndsWith(".zip"))
            {        
                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(e.FileName, "Only zip-files are allowed for upload.");
                return;
            }

            try
            {                       
                // The whole upload is buffered into one byte array, so a very large file can raise
                // the OutOfMemoryException caught below.
                var newSolutionContent = ReadFullStream(this.AsyncFileUpload1.FileContent);
                
                this.logger.Trace("Extracting `" + newSolutionContent.Length.ToString() + "` Bytes.");

                var result = this.solutionUpdater.Update(newSolutionContent);
                this.logger.Trace("Execution completed.");                       
                
                CachedUploadResult = new UploadResult(uploadedSolutionFileShortName, result.Successful, result.PerformedProcessingSteps, result.ErrorMessage);
            }
            catch (OutOfMemoryException ex)
            {
                // Every catch records a failed result with the exception message and nothing is
                // rethrown, so the panel always finds a result to show.
                this.logger.Debug("Out of memory: " + ex.Message);
                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(uploadedSolutionFileShortName, ex.Message);
            }
            catch (UploadSolutionException ex)
            {
                this.logger.Debug("Upload solution exception: " + ex.Message);
                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(uploadedSolutionFileShortName, ex.Message);
            }
            catch (Exception ex)
            {
                this.logger.Debug("Error: " + ex.Message);
                CachedUploadResult = UploadResult.CreateUnsuccessfulResult(uploadedSolutionFileShortName, ex.Message);
            }
        }

        /// <summary>
        /// Copies the stream in 32 KB chunks until Read returns zero; e.g. a 70,000-byte stream
        /// read in full chunks yields 32,768, 32,768 and 4,464 bytes, and then a zero read returns
        /// the 70,000-byte array.
        /// </summary>
        private static byte[] ReadFullStream(Stream stream)
        {
            byte[] buffer = new byte[32768];
            int bytesRead;

            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                    if (bytesRead <= 0)
                        return ms.ToArray();

                    ms.Write(buffer, 0, bytesRead);
                }
            }
        }

        private void DisplayUploadResult()
        {
            var uploadResult = CachedUploadResult;

            // Steps are rendered for both outcomes; a rejected upload, or one that failed with an
            // exception, has an empty step list.
            DisplayPerformedProcessingSteps(uploadResult);

            if (!uploadResult.Successful)
            {                    
                DisplayUploadErrorMessage(uploadResult.ErrorMessage);
            }
            else
            {   
                var successMessage = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Upload of the solution `{0}` was successful.", uploadResult.FileName);
                DisplayUploadSuccessful(successMessage);
            }

            // Hides the upload form and shows the completion panel, so the file picker is not
            // rendered again.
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
                // Each step is followed by a <br /> in the label's HTML, e.g. steps "Unzipped" and
                // "Copied" give "Unzipped<br />Copied<br />".
                executionStepsBuilder.Append(step).Append("<br />");
            }

            this.lblPerformedProcessingSteps.Text = executionStepsBuilder.ToString();
        }

        private void ClearCachedUploadResult()
        {
            // Clears all session values and abandons the session, not just the cached result.
            Session.Clear();
            Session.Abandon();        
        }
    }
}
