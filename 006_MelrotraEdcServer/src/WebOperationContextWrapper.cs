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
    }
}
