namespace Melrotra.EdcServer.WindowsService.Cleaners
{
    /// <summary>
    /// Cleanups orders and depending elements.
    /// </summary>
    public interface IOrderCleaner
    {
        /// <summary>
        /// Clean up.
        /// </summary>
        /// <param name="orderToken">The order token.</param>
        void CleanUp(string orderToken);
    }
}
