using System.ServiceModel;
using System.Web.Hosting;

namespace Melrotra.EdcServer
{
    public class OperationRequestContextRetriever : IRequestContextRetriever
    {
        public RequestContext Get()
        {
            return new RequestContext(GetUrl(), GetApplicationPath());
        }

        private static string GetUrl()
        {
            var currentOperationContext = OperationContext.Current;
            // Returns an empty URL when there is no operation context, channel or local address,
            // rather than throwing.
            if (!ContainsLocalAddress(currentOperationContext))
            {
                return string.Empty;
            }

            return currentOperationContext.Channel.LocalAddress.Uri.AbsoluteUri;
        }

        // ReSharper disable once SuggestBaseTypeForParameter
        private static bool ContainsLocalAddress(OperationContext currentOperationContext)
        {
            return (currentOperationContext != null) && (currentOperationContext.Channel != null) && (currentOperationContext.Channel.LocalAddress != null);
        }

        private static string GetApplicationPath()
        {
            // Reads the virtual path from the hosting environment, so it works without an
            // HttpContext. (ApplicationVirtualPath is what ApplicationHost.GetVirtualPath() gives
            // on .NET Framework; Mono's System.Web lacks HostingEnvironment.ApplicationHost.)
            return HostingEnvironment.ApplicationVirtualPath;
        }
    }
}
