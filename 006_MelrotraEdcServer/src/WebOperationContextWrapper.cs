using System.Net;
using System.ServiceModel.Web;

namespace Melrotra.EdcServer
{
    public class WebOperationContextWrapper
    {
        /// <summary>
        /// Needs a current WCF web operation; WebOperationContext.Current is null outside one.
        /// Virtual so it can be replaced in tests.
        /// </summary>
        public virtual void SetHttpReturnCode(HttpStatusCode statusCode)
        {
            WebOperationContext.Current.OutgoingResponse.StatusCode = statusCode;
        }

        /// <summary>
        /// Sends no body for an operation that returns nothing: the reply is empty anyway, and Mono's WCF under ASP.NET
        /// fails to write an empty body.
        /// </summary>
        public virtual void SuppressEntityBody()
        {
            WebOperationContext.Current.OutgoingResponse.SuppressEntityBody = true;
        }
    }
}
