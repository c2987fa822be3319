/*
 * Holds the outcome of one output step: the state Ok, Warning or Error, the file name, the view
 * and an optional delivery method. The constructor and setters are private, so instances come only
 * from the factory methods and are not changed afterwards. An Ok event always carries a delivery
 * method. Warning and Error events carry one for a delivery-level outcome and none for a
 * target-level one, which is how DocumentDeliverer uses them.
 */
using Melrotra.Dcml.Outputs;
using Melrotra.Documents.Reporting;
using Melrotra.Documents.Views;

namespace Melrotra.Dcml.Delivering
{
    public class OutputProcessingEvent : IStatementProcessingEvent
    {
        private OutputProcessingEvent(string state, string fileName, View view, Optional<DeliveryMethod> deliveryMethod)
        {
            this.View = view;
            this.DeliveryMethod = deliveryMethod;
            this.State = state;
            this.FileName = fileName;
        }

        /// <summary>
        /// Unset when the outcome concerns a whole target, such as an unsupported file format;
        /// OutputDetailsFormatter then omits the Method element.
        /// </summary>
        public Optional<DeliveryMethod> DeliveryMethod
        {
            get;
            private set;
        }
        
        public string State
        {
            get;
            private set;
        }
        
        public string FileName
        {
            get;
            private set;
        }

        public View View
        {
            get;
            private set;
        }

        public static IStatementProcessingEvent CreateOk(string fileName, View view, DeliveryMethod deliveryMethod)
        {
            return new OutputProcessingEvent("Ok", fileName, view, Optional<DeliveryMethod>.CreateSet(deliveryMethod));
        }

        public static IStatementProcessingEvent CreateWarning(string fileName, View view)
        {
            return new OutputProcessingEvent("Warning", fileName, view, Optional<DeliveryMethod>.CreateNotSet());
        }

        public static IStatementProcessingEvent CreateWarning(string fileName, View view, DeliveryMethod deliveryMethod)
        {
            return new OutputProcessingEvent("Warning", fileName, view, Optional<DeliveryMethod>.CreateSet(deliveryMethod));
        }

        public static IStatementProcessingEvent CreateError(string fileName, View view)
        {
            return new OutputProcessingEvent("Error", fileName, view, Optional<DeliveryMethod>.CreateNotSet());
        }

        public static IStatementProcessingEvent CreateError(string fileName, View view, DeliveryMethod deliveryMethod)
        {
            return new OutputProcessingEvent("Error", fileName, view, Optional<DeliveryMethod>.CreateSet(deliveryMethod));
        }
    }
}
