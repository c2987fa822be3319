/*
 * Uploads a local file for an order. The order token follows published order tokens, and
 * ChooseFile offers .docx and .dotx files. UploadFile sends the token, file id and path to the
 * service consumer and reports success or the error text in the responses. CanUploadFile gates the
 * upload and is announced again whenever the model raises a change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Microsoft.Win32;
using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
using Melrotra.EdcServer.TestClient.ServiceConsumer;
using Melrotra.Logging;

namespace Melrotra.EdcServer.TestClient.ServiceClient.FileUpload
{
    public sealed class FileUploadViewModel : ServiceClientViewModelBase, IFileUploadViewModel
    {
        readonly IEdcServiceConsumer edcServiceConsumer;
        readonly ILogger logger;

        public FileUploadViewModel(IEdcServiceConsumer edcServiceConsumer, IUserSettings userSettings, ILogger logger)
        {
            this.edcServiceConsumer = edcServiceConsumer;
            this.logger = logger;

            FileUpload = new FileUploadModel(userSettings);
            // Each property change of the model raises CanUploadFile again, so Caliburn.Micro
            // re-evaluates the guard it pairs with UploadFile.
            FileUpload.PropertyChanged += ((sender, args) => NotifyOfPropertyChange(() => CanUploadFile));
        }

        public FileUploadModel FileUpload { get; set; }

        public bool CanUploadFile
        {
            get
            {
                // True only when an order token is set and the path names an existing file; an
                // empty path or a folder path gives false. The file system is checked on each
                // read.
                return !String.IsNullOrEmpty(FileUpload.OrderToken) && FileToUploadHasValidFilePath();
            }
        }

        protected override ServiceClientModelBase ServiceClientModel
        {
            get { return FileUpload; }
        }

        [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
        public void Handle(object sender, OrderTokenChangedEventArgs e)
        {
            FileUpload.OrderToken = e.LatestOrderToken;
        }

        public void ChooseFile()
        {
            var fileDialog = new OpenFileDialog
            {
                Filter = "Word Documents and Templates|*.docx;*.dotx"
            };
            
            SetInitialDirectoryBasedOnProvidedUploadFilePath(fileDialog);

            // ShowDialog returns true only when the user confirms; on cancel the path stays as it
            // was.
            if (fileDialog.ShowDialog().Value)
            {
                FileUpload.FilePath = fileDialog.FileName;
            }
        }

        public void UploadFile()
        {
            logger.LogSimpleMessage("Uploading file...");
            try
            {
                edcServiceConsumer.UploadFile(FileUpload.OrderToken, FileUpload.FileId, FileUpload.FilePath);
                AddFormattedMessageToResponses("200 OK     File uploaded");
            }
            catch (Exception e)
            {
                logger.LogException("Error uploading file", e);
                AddFormattedMessageToResponses(e.Message);
            }
        }

        void SetInitialDirectoryBasedOnProvidedUploadFilePath(OpenFileDialog openFileDialog)
        {
            // An existing folder is used as is. Otherwise an existing file opens the dialog in its
            // parent folder, and any other value leaves the dialog's default.
            if (FileToUploadHasValidDirectoryPath())
            {
                openFileDialog.InitialDirectory = FileUpload.FilePath;
            }
            else if (FileToUploadHasValidFilePath())
            {
                openFileDialog.InitialDirectory = Directory.GetParent(FileUpload.FilePath).FullName; 
            }
        }

        bool FileToUploadHasValidDirectoryPath()
        {
            return !String.IsNullOrEmpty(FileUpload.FilePath) && Directory.Exists(FileUpload.FilePath);
        }

        bool FileToUploadHasValidFilePath()
        {
            return !String.IsNullOrEmpty(FileUpload.FilePath) && File.Exists(FileUpload.FilePath);
        }
    }
}
