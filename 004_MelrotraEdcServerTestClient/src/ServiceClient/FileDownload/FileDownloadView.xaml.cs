/*
 * Code-behind for the download control. The constructor loads its XAML, and SampleData returns a
 * view model built with null dependencies whose model holds two fixed tokens and a single response
 * line.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Melrotra.EdcServer.TestClient.ServiceClient.FileDownload
{
    public partial class FileDownloadView : UserControl
    {
        public FileDownloadView()
        {
            InitializeComponent();
        }

        public static FileDownloadViewModel SampleData
        {
            get
            {
                var model = new FileDownloadViewModel(null, null, null);
                model.FileDownload = new FileDownloadModel
                                     { OrderToken = "{17743800-8F5B-4ADF-B036-AC80A4B01140}", 
                                       FileToken = "{C57BB4D2-CFF3-4921-BB95-6F014FDB837D}", 
                                       Responses = new Collection<string> { "200: OK"} };
                return model;
            }
        }
    }
}
