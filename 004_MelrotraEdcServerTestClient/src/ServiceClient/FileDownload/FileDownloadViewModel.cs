/*
 * Downloads one file from the service. The order and file tokens arrive through event-broker
 * topics or manual entry. DownloadFile fetches the file by those tokens, resolves a target inside
 * the configured save folder and writes the bytes there. Every outcome is logged and reported as a
 * line in the model's responses, and any exception is caught, so nothing propagates to the caller.
 */
using System;
using System.Windows;
using System.IO;
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Microsoft.Win32;
using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
using Melrotra.EdcServer.TestClient.ServiceClient.InstructionStatePolling;
using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
using Melrotra.EdcServer.TestClient.ServiceConsumer;
using Melrotra.Logging;

namespace Melrotra.EdcServer.TestClient.ServiceClient.FileDownload
{
    public class FileDownloadViewModel : ServiceClientViewModelBase, IFileDownloadViewModel
    {
        readonly IEdcServiceConsumer edcServiceConsumer;
        readonly IConfigurationProvider configurationProvider;
        readonly ILogger logger;

        public FileDownloadViewModel(IEdcServiceConsumer edcServiceConsumer, IConfigurationProvider configurationProvider, ILogger logger)
        {
            this.edcServiceConsumer = edcServiceConsumer;
            this.configurationProvider = configurationProvider;
            this.logger = logger;

            FileDownload = new FileDownloadModel();
        }

        public FileDownloadModel FileDownload { get; set; }

        protected override ServiceClientModelBase ServiceClientModel
        {
            get { return FileDownload; }
        }

        /// <summary>
        /// Reads the configuration on every access, so a changed save folder applies to the next
        /// download.
        /// </summary>
        string TempDirectory
        {
            get { return configurationProvider.SaveFolderPath; }
        }

        [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
        public void Handle(object sender, OrderTokenChangedEventArgs e)
        {
            FileDownload.OrderToken = e.LatestOrderToken;
        }

        /// <summary>
        /// Runs each time a file token is published, overwriting a token typed by hand.
        /// </summary>
        [EventSubscription("topic://NewFileToken", typeof(OnPublisher))]
        public void Handle(object sender, FileTokenChangedEventArgs e)
        {
            FileDownload.FileToken = e.FileToken;
        }

        public void DownloadFile()
        {
            logger.LogSimpleMessage("Downloading file...");

            try
            {
                var publicFileDownloadResponse = edcServiceConsumer.DownloadFile(FileDownload.OrderToken, FileDownload.FileToken);

                // A rooted name replaces the folder entirely, and "..\" segments climb out of it;
                // the following check catches both.
                string locationOnFileSystem = Path.Combine(TempDirectory, publicFileDownloadResponse.Name);
                // The check runs before any directory is created or byte is written, so a rejected
                // name leaves the file system untouched and ends in the catch below.
                EnsureLocationIsInsideSaveFolder(locationOnFileSystem);
                Directory.CreateDirectory(TempDirectory);
                File.WriteAllBytes(locationOnFileSystem, publicFileDownloadResponse.Content);

                logger.LogFileDownloaded(publicFileDownloadResponse);

                AddFormattedMessageToResponses("200 OK     " + "Saved file to \"" + locationOnFileSystem + "\"");
            }
            catch (Exception e)
            {
                logger.LogException("Error downloading file", e);
                AddFormattedMessageToResponses(e.Message);
            }
        }

        private void EnsureLocationIsInsideSaveFolder(string location)
        {
            // GetFullPath resolves relative parts against the current directory and collapses
            // "..": with folder C:\temp and name "..\x.pdf", the target becomes C:\x.pdf, which is
            // rejected.
            string folder = Path.GetFullPath(TempDirectory);
            // The trailing separator stops a sibling path such as C:\temp2\x.pdf from matching the
            // prefix C:\temp.
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }

            string fullLocation = Path.GetFullPath(location);
            // The comparison ignores case, so paths that differ only in letter case still match.
            if (!fullLocation.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The file name \"" + location + "\" does not lie within the save folder \"" + TempDirectory + "\".");
            }
        }
    }
}
