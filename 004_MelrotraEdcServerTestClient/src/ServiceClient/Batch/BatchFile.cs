/*
 * Holds one file entry of a batch instruction: a token, a display name and a state string. Each
 * setter raises a change notification through Caliburn.Micro's PropertyChangedBase, so bound views
 * refresh when the entry changes.
 */
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
    public class BatchFile : PropertyChangedBase
    {
        string fileToken;
        string name;
        string state;

        public string FileToken
        {
            get
            {
                return fileToken;
            }
            set
            {
                fileToken = value;
                // The lambda form takes the notified name from the property itself, so a rename
                // keeps the notification in step.
                NotifyOfPropertyChange(() => FileToken);
            }
        }

        public string State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                NotifyOfPropertyChange(() => State);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }
    }
}
