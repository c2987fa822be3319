using System;
using Melrotra.EdcServer.WindowsService.Orders;

namespace Melrotra.EdcServer.WindowsService.Cleaners.Steps
{
    /// <inheritdoc cref="ICleanUpStep" /> 
    public class OrdersCleanUpStep : ICleanUpStep
    {
        private readonly IOrderStateDepot orderStateDepot;
        private readonly IOrderCleaner orderCleaner;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrdersCleanUpStep"/> class.
        /// </summary>
        /// <param name="orderStateDepot">The order state depot.</param>
        /// <param name="orderCleaner">The order cleaner.</param>
        public OrdersCleanUpStep(IOrderStateDepot orderStateDepot, IOrderCleaner orderCleaner)
        {
            this.orderStateDepot = orderStateDepot;
            this.orderCleaner = orderCleaner;
        }

        /// <inheritdoc cref="ICleanUpStep" />
        public void CleanBefore(DateTime deletionThreshold)
        {
            // Returns the tokens of orders whose last activity is older than the threshold. Each
            // order is then cleaned up completely, both its files and its depot entry.
            var oldOrders = orderStateDepot.GetAllOrdersWithoutActivitySince(deletionThreshold);
            foreach (var order in oldOrders)
            {
                // This step is bound first, so the orders it deletes here leave files that the
                // following remains step can then recognise as orphaned.
                orderCleaner.CleanUp(order);
            }
        }
    }
}
