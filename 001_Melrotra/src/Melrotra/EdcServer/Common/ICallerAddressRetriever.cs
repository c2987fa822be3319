/*
 * Gives a text description of the current caller's network address.
 */
namespace Melrotra.EdcServer.Common
{
    public interface ICallerAddressRetriever
    {
        string RetrieveCurrentCaller();
    }
}
