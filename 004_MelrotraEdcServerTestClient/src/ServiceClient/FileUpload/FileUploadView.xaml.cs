/*
 * Code-behind for the upload control. Besides loading its XAML, it fills the path auto-complete
 * box with the entries of whatever existing folder has been typed so far.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.IO;

namespace Melrotra.EdcServer.TestClient.ServiceClient.FileUpload
{
    public partial class FileUploadView : UserControl
    {
        public FileUploadView()
        {
            InitializeComponent();
        }

        private void PopulatePathContent(object sender, PopulatingEventArgs e)
        {
            var autoCompleteBox = (AutoCompleteBox)sender;
            var text = autoCompleteBox.Text;

            // A blank entry or one that is not an existing folder leaves the suggestions
            // unchanged.
            if (string.IsNullOrWhiteSpace(text) || !Directory.Exists(text))
            {
                return;
            }

            // A trailing backslash is added so each result is folder plus name: for "C:\data" with
            // subfolder "a" and file "b.txt", the list is "C:\data\a\" then "C:\data\b.txt", with
            // folders first and top level only.
            var safeText = text.EndsWith("\\") ? text : text + "\\";

            var files = Directory.GetFiles(safeText, "*.*", SearchOption.TopDirectoryOnly);
            var paths = Directory.GetDirectories(safeText, "*.*", SearchOption.TopDirectoryOnly)
                .Select(dir => dir + "\\")
                .Concat(files);

            autoCompleteBox.ItemsSource = paths;
            autoCompleteBox.PopulateComplete();
        }
    }
}
