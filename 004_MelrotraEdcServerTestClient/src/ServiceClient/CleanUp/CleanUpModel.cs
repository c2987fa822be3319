/*
 * Holds the order token entered for a clean-up request, trimming it on each change and announcing
 * the change to bindings.
 */
using System;
using System.Linq.Expressions;

namespace Melrotra.EdcServer.TestClient.ServiceClient.CleanUp
{
    public class CleanUpModel : ServiceClientModelBase
    {
        string orderToken;
        
        public CleanUpModel()
        {
            OrderToken = String.Empty;
        }

        public string OrderToken
        {
            get
            {
                return orderToken;
            }
            set
            {
                // The check compares the untrimmed value: with "abc" stored, setting " abc"
                // passes, trims back to "abc" and notifies again. A null value throws from Trim.
                if (orderToken != value)
                {
                    orderToken = value.Trim();
                    NotifyOfPropertyChange(() => OrderToken);
                }
            }
        }
    }
}
