/*
 * Describes one batch order with a name, a server token, a state and its instruction entries. The
 * constructor assigns placeholder values, "-" and "pending", so an order can be shown before the
 * server has assigned it a token.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
    public class BatchOrder : PropertyChangedBase
    {
        string orderToken;
        string state;
        
        public BatchOrder()
        {
            InstructionFiles = new List<BatchInstruction>();
            State = "pending";
            Name = "-";
            OrderToken = "-";
        }

        public string Name { get; set; }

        /// <summary>
        /// A plain List with no notifications: adding, removing or replacing instructions is not
        /// announced to bindings.
        /// </summary>
        public List<BatchInstruction> InstructionFiles { get; set; }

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

        public string OrderToken
        {
            get
            {
                return orderToken;
            }
            set
            {
                orderToken = value;
                NotifyOfPropertyChange(() => OrderToken);
            }
        }
    }
}
