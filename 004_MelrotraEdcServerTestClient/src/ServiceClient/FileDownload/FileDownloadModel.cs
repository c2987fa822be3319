/*
 * Holds the order and file tokens for a download request. Each setter raises a change notification
 * only when the value actually differs, so assigning the same token again stays silent.
 */
using System;
using System.Linq.Expressions;

namespace Melrotra.EdcServer.TestClient.ServiceClient.FileDownload
{
    public class FileDownloadModel : ServiceClientModelBase
    {
        string orderToken;
        string fileToken;

        public FileDownloadModel()
        {
            // The order token is set through the field, so construction raises no notification for
            // it. FileToken goes through the setter and does notify, because null differs from the
            // empty string.
            orderToken = String.Empty;
            FileToken = String.Empty;
        }

        public string OrderToken
        {
            get
            {
                return orderToken;
            }
            set
            {
                if (value != orderToken)
                {
                    orderToken = value;
                    NotifyOfPropertyChange(() => OrderToken);
                }
            }
        }

        public string FileToken
        {
            get
            {
                return fileToken;
            }
            set
            {
                if (value != fileToken)
                {
                    fileToken = value;
                    NotifyOfPropertyChange(() => FileToken);
                }
            }
        }
    }
}
