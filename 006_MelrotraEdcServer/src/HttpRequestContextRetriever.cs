/*
 * Builds a RequestContext from the current ASP.NET request, taking the full request URL and the
 * application's virtual root path from HttpContext.Current.
 */
using System.Web;

namespace Melrotra.EdcServer
{
    public class HttpRequestContextRetriever : IRequestContextRetriever
    {
        public RequestContext Get()
        {
            return new RequestContext(GetUrl(), GetApplicationPath());
        }

        private static string GetUrl()
        {
            return HttpContext.Current.Request.Url.ToString();
        }

        private static string GetApplicationPath()
        {
            return HttpContext.Current.Request.ApplicationPath;
        }
    }
}
