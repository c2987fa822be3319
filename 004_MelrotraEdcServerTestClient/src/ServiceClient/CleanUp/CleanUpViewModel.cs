/*
 * Drives the clean-up screen. It keeps a CleanUpModel whose token follows the latest published
 * order token, and CleanUp sends that token to the service consumer. Every attempt is logged, and
 * either a success line or the error text is added to the model's responses through the shared
 * base class.
 */
using System;
using Appccelerate.EventBroker;
using Appccelerate.EventBroker.Handlers;
using Melrotra.EdcServer.TestClient.ServiceClient.OrderCreation;
using Melrotra.EdcServer.TestClient.ServiceConsumer;
using Melrotra.Logging;

namespace Melrotra.EdcServer.TestClient.ServiceClient.CleanUp
{
    public class CleanUpViewModel : ServiceClientViewModelBase, ICleanUpViewModel
    {
        readonly IEdcServiceConsumer serviceConsumer;
        readonly ILogger logger;

        public CleanUpViewModel(IEdcServiceConsumer serviceConsumer, ILogger logger)
        {
            this.serviceConsumer = serviceConsumer;
            this.logger = logger;

            CleanUpOrder = new CleanUpModel();
        }

        public CleanUpModel CleanUpOrder { get; set; }

        /// <summary>
        /// Hands the base class the model whose responses it writes to.
        /// </summary>
        protected override ServiceClientModelBase ServiceClientModel
        {
            get { return CleanUpOrder; }
        }

        /// <summary>
        /// Appccelerate calls this on the publisher's thread whenever an order token is published,
        /// overwriting any token typed by hand.
        /// </summary>
        [EventSubscription("topic://NewOrderToken", typeof(OnPublisher))]
        public void Handle(object sender, OrderTokenChangedEventArgs e)
        {
            CleanUpOrder.OrderToken = e.LatestOrderToken;
        }

        public void CleanUp()
        {
            logger.LogSimpleMessage("Cleaning up order...");
            try
            {
                serviceConsumer.CleanUp(CleanUpOrder.OrderToken);
                // Reached only when the service call returns without throwing.
                AddFormattedMessageToResponses("200 OK     ");

                logger.LogSimpleMessage("Cleaned up order.");
            }
            catch (Exception e)
            {
                logger.LogException("Error cleaning up order", e);
                AddFormattedMessageToResponses(e.Message);
            }
        }
    }
}
