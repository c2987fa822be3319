/*
 * Base for the service consumers that call the configured server over HTTP and report each
 * exchange as a traffic item. Derived classes build a method path from the protected location
 * templates and call PostData or GetData. Both prefix that path with the server URL, the request
 * format and one of two service endpoints, return the response body as text, and publish it
 * through NewTrafficItem. On a WebException they log it, publish a traffic item carrying the
 * status code or -1, and rethrow.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Appccelerate.EventBroker;

using Melrotra.EdcServer.TestClient.ServiceClient.Configuration;
using Melrotra.EdcServer.TestClient.ServiceClient.Traffic;
using Melrotra.Logging;

using Appccelerate.Events;

namespace Melrotra.EdcServer.TestClient.ServiceConsumer
{
    public abstract class EdcServiceConsumerBase
    {
        /// <summary>
        /// Subscribers registered on the broker receive this event by matching the topic string.
        /// The module registers each consumer on the broker when it is activated.
        /// </summary>
        [EventPublication("topic://NewTrafficItem")]
        public event EventHandler<EventArgs<TrafficItem>> NewTrafficItem;

        public void Initialize()
        {
            // This adds to a process-wide callback, so it applies to every HTTPS request in the
            // AppDomain. A certificate passes when there are no policy errors, or when the request
            // targets the configured server.
            ServicePointManager.ServerCertificateValidationCallback +=
                (sender, cert, chain, policyErrors) => policyErrors == SslPolicyErrors.None || IsConfiguredServer(sender); // Only for testing purposes, test server has invalid certificate!!
        }

        /// <summary>
        /// Compares only scheme, host and port, ignoring path and letter case. A sender that is not
        /// an HttpWebRequest, or a ServerUrl that is not an absolute URI, never matches.
        /// </summary>
        private bool IsConfiguredServer(object sender)
        {
            var request = sender as HttpWebRequest;
            Uri serverUri;
            return request != null
                && Uri.TryCreate(configurationProvider.ServerUrl, UriKind.Absolute, out serverUri)
                && Uri.Compare(request.RequestUri, serverUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        protected EdcServiceConsumerBase(IConfigurationProvider configurationProvider, ILogger logger)
        {
            this.configurationProvider = configurationProvider;
            this.logger = logger;
        }

        protected string PostData(string methodName, string textObjectToPost, ContentType contentType, string requestFormat, bool requestToWizardService = false)
        {
            var clientService = requestToWizardService ? "/melrotraWizard.svc/" : "/melrotraOrders.svc/";
            // The URL is plain concatenation. For example, ServerUrl 'S/', format 'json', the
            // orders endpoint and method 'Orders/New' give 'S/json' + endpoint + 'Orders/New', so
            // separators must already be in ServerUrl and requestFormat.
            var requestLocation = configurationProvider.ServerUrl + requestFormat + clientService + methodName;
            try
            {
                // The text is encoded once up front so ContentLength is the UTF-8 byte count,
                // which differs from the character count for non-ASCII text.
                var requestBodyArray = System.Text.Encoding.UTF8.GetBytes(textObjectToPost);
                logger.LogCallingRestMethod(methodName, textObjectToPost);

                var webRequest = (HttpWebRequest) WebRequest.Create(requestLocation);
                webRequest.Method = "POST";
                // Applies to GetRequestStream and GetResponse below.
                webRequest.Timeout = FifteenMinutesInMilliseconds;
                webRequest.ContentLength = requestBodyArray.Length;
                // Any ContentType other than XmlObject or JsonObject is sent as text/plain.
                webRequest.ContentType = contentType == ContentType.XmlObject ? "text/xml" :
                    contentType == ContentType.JsonObject ? "text/json" : "text/plain";

                // The body must be fully written and the stream closed before GetResponse is
                // called.
                using (var streamWriter = webRequest.GetRequestStream())
                {
                    streamWriter.Write(requestBodyArray, 0, requestBodyArray.Length);
                }

                // GetResponse throws WebException for error statuses, so only successful replies
                // get this far. Failures are handled in the catch.
                using (var response = (HttpWebResponse) webRequest.GetResponse())
                {
                    var responseStream = response.GetResponseStream();

                    // With no response stream the method returns an empty string and publishes no
                    // traffic item.
                    if (responseStream == null)
                    {
                        return string.Empty;
                    }

                    var result = new StreamReader(responseStream).ReadToEnd();
                    AddTrafficItem(requestLocation, textObjectToPost, result, response);
                    return result;
                }
            }
            catch (WebException exception)
            {
                LogAndAddTrafficItemFor(exception, requestLocation);
                // Rethrown with its original stack after logging and publishing, so callers still
                // see the failure.
                throw;
            }
        }

        protected string GetData(string methodName, string requestFormat, bool requestToWizardService = false)
        {
            var clientService = requestToWizardService ? "/melrotraWizard.svc/" : "/melrotraOrders.svc/";
            var requestLocation = configurationProvider.ServerUrl + requestFormat + clientService + methodName;
            try
            {
                var webClient = new WebClient();
                // DownloadData reads the whole body into memory. Failures arrive as WebException,
                // which is why the success item below can record 200/OK as fixed values.
                using (Stream stream = new MemoryStream(webClient.DownloadData(new Uri(requestLocation))))
                {
                    var result = new StreamReader(stream).ReadToEnd();
                    AddTrafficItemForSuccessfullResponse(requestLocation, result);
                    return result;
                }
            }
            catch (WebException exception)
            {
                LogAndAddTrafficItemFor(exception, requestLocation);
                throw;
            }
        }

        protected string GetTemplatesRequest(string languageId)
        {
            // Fills in the language, e.g. 'en' gives 'Templates/List?languageCode=en'.
            return string.Format(GetTemplatesRequestLocation, languageId);
        }

        protected string GetMasterPropertyRequest(string id, string languageId, string fieldValues)
        {
            // fieldValues is inserted exactly as given, with no URL encoding.
            return string.Format(GetMasterPropertyRequestLocation, id, languageId, fieldValues);
        }

        /// <summary>
        /// Appends a fresh GUID so each URL is unique and no cache can answer it. Because it starts
        /// with '&amp;', url must already carry a query string, as the template and master property
        /// paths do.
        /// </summary>
        protected string AddTemporaryParamToAvoidCaching(string url)
        {
            Guid temporaryGuid = Guid.NewGuid();
            return url + string.Format(TemporaryParameterSyntax, temporaryGuid.ToString());
        }

        private void AddTrafficItemForSuccessfullResponse(string requestLocation, string result)
        {
            var trafficItem = new TrafficItem
            {
                RequestURL = requestLocation,
                ResponseContent = result,
                ReturnCode = 200,
                ReturnCodeDescription = "OK"
            };
            NewTrafficItem(this, new EventArgs<TrafficItem>(trafficItem));
        }

        private void AddTrafficItem(string requestLocation, string textObjectToPost, string result, HttpWebResponse response)
        {
            var trafficItem = new TrafficItem
            {
                RequestURL = requestLocation,
                RequestContent = textObjectToPost,
                ResponseContent = result,
                ReturnCode = (int) response.StatusCode,
                ReturnCodeDescription = response.StatusDescription
            };

            NewTrafficItem(this, new EventArgs<TrafficItem>(trafficItem));
        }

        private void LogAndAddTrafficItemFor(WebException exception, string requestLocation)
        {
            logger.LogException("WebException occurred", exception);
            var response = exception.Response as HttpWebResponse;
            var trafficItem = new TrafficItem
            {
                RequestURL = requestLocation,
                ResponseContent = string.Empty,
                ReturnCode = response != null ? (int)response.StatusCode : -1,
                ReturnCodeDescription = exception.Message
            };

            NewTrafficItem(this, new EventArgs<TrafficItem>(trafficItem));
        }

        private readonly IConfigurationProvider configurationProvider;
        private readonly ILogger logger;

        /// <summary>
        /// Protected templates are relative method paths for derived classes. Their {n}
        /// placeholders must be filled before the path is passed as methodName.
        /// </summary>
        protected const string NewOrderRequestLocation = "Orders/New";
        protected const string NewInstructionRequestLocation = "Orders/{0}/Instructions/New";
        protected const string InstructionStateRequestLocation = "Orders/{0}/Instructions/{1}/State";
        protected const string ReportDownloadRequestLocation = "Orders/{0}/Instructions/{1}/Report";
        protected const string FileDownloadRequestLocation = "Orders/{0}/File/{1}";
        protected const string FileUploadRequestLocation = "Orders/{0}/File";
        protected const string CleanUpOrderRequestLocation = "Orders/{0}/CleanUp";
        protected const string TemplateDownloadRequestLocation = "Template/Download";
        private const string GetTemplatesRequestLocation = "Templates/List?languageCode={0}";
        private const string GetMasterPropertyRequestLocation = "Template/MasterProperties/List/{0}?languageCode={1}&fieldValues={2}";
        private const string TemporaryParameterSyntax = "&temporaryParam={0}";
        /// <summary>
        /// 15 × 60 × 1000 = 900000.
        /// </summary>
        private const int FifteenMinutesInMilliseconds = 900000;
    }
}
