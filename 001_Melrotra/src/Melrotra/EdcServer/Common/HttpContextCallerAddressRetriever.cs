/*
 * Reports the client host address of the current HTTP request, or "<unknown>" when code runs
 * without an HTTP context.
 */
namespace Melrotra.EdcServer.Common
{
    using System.Web;

    public class HttpContextCallerAddressRetriever : ICallerAddressRetriever
    {
        public string RetrieveCurrentCaller()
        {
            HttpContext currentContext = HttpContext.Current;
            if( currentContext == null )
            {
                return "<unknown>";
            }

            return currentContext.Request.UserHostAddress;
        }
    }
}
