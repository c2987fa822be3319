/*
 * Holds a request's URL and application path, fixed at construction, for the request creators and
 * the log messages.
 */
namespace Melrotra.EdcServer
{
    public class RequestContext
    {
        public RequestContext(string url, string applicationPath)
        {
            Url = url;
            ApplicationPath = applicationPath;
        }

        public string Url { get; private set; }

        public string ApplicationPath { get; private set; }
    }
}
