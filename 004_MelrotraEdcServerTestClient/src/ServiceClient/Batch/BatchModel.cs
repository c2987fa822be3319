/*
 * Holds the batch screen's state: the folder for batch files, which lives in the user settings
 * rather than in this object, and the list of orders, which starts empty.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
    public class BatchModel : ServiceClientModelBase, IBatchModel
    {
        readonly IUserSettings userSettings;
        
        public BatchModel(IUserSettings userSettings)
        {
            this.userSettings = userSettings;
            Orders = new ObservableCollection<BatchOrder>();
        }

        /// <summary>
        /// Reads and writes pass straight through to the settings object and raise no change
        /// notification.
        /// </summary>
        public string FolderPath
        {
            get
            {
                return userSettings.BatchFilesFolderPath;
            }
            set
            {
                userSettings.BatchFilesFolderPath = value;
            }
        }

        public ObservableCollection<BatchOrder> Orders{ get; set; }
    }
}
