/*
 * Represents one instruction of a batch order: the path it came from, a server token, a state
 * string and the files it yields. The constructor seeds Path with "-", State with "pending" and an
 * empty Files collection, so a view has values to show before any server reply.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace Melrotra.EdcServer.TestClient.ServiceClient.Batch
{
    public class BatchInstruction : PropertyChangedBase
    {
        string instructionToken;
        string state;

        public BatchInstruction()
        {
            // Path is a plain auto-property, so later assignments raise no change notification.
            Path = "-";
            State = "pending";
            Files = new ObservableCollection<BatchFile>();
        }

        public string Path { get; set; }

        public string InstructionToken
        {
            get
            {
                return instructionToken;
            }
            set
            {
                instructionToken = value;
                NotifyOfPropertyChange(() => InstructionToken);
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
                // The literal must match the property name exactly; it raises the same
                // notification as the lambda form.
                NotifyOfPropertyChange("State");
            }
        }

        public ObservableCollection<BatchFile> Files { get; set; }
    }
}
