namespace Melrotra.EdcServer.WindowsService.Orders
{
    /// <summary>
    /// Used to create a order dispatcher.
    /// </summary>
    public interface IOrderDispatcherFactory
    {
        /// <summary>
        /// Creates an order dispatcher.
        /// </summary>
        IOrderDispatcher Create();
    }
}
