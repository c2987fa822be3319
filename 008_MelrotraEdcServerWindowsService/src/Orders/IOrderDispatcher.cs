namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Used to dispatch an order based on it's format.
    /// </summary>
    public interface IOrderDispatcher
    {
        /// <summary>
        /// Dispatches the order.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        /// <param name="instructionToken">The instruction token.</param>
        /// <param name="format">The format.</param>
        /// <param name="instruction">The instruction.</param>
        void Dispatch(string orderToken, string instructionToken, string format, string instruction);
    }
}
